// The game's scene, built and wired as the editor would, and Unity's part in running it: the lifecycle
// messages, the frames, and the UI events that the start's words name.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds and wires every object in its constructor but sends no lifecycle message. Boot sends
/// those, and only after it do Frame and Fire drive the scripts; the public fields are the handles
/// that the start and the tests use.
/// </summary>
public class Scene
{
	public NewUIDatabase db;
	public SaveLoad saveLoad;
	public TransitionManager transition;
	public ToggleGUI settingsToggle;
	public HistoryShower history;
	public VideoSlider videoSlider;
	public SliderDragger dragger;
	/// <summary>
	/// Chained in order through nextLetter; only the last is flagged as last and given the canvas,
	/// cameras, cross-fader and audio sources.
	/// </summary>
	public TitleLetter[] letters = new TitleLetter[4];

	/// <summary>
	/// Each object gets a RectTransform first, so UI code can cast its transform. Objects start
	/// active, so SetActive here never sends OnEnable; Boot sends the first one.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active, params Type[] components)
	{
		var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component =>
		(T)Make(name, parent, active, typeof(T)).GetComponent(typeof(T));

	static SoundMemory Ambient(string name, float volume)
	{
		var sound = (SoundMemory)Make(name, null, true, typeof(AudioSource), typeof(SoundMemory)).GetComponent(typeof(SoundMemory));
		((AudioSource)sound.GetComponent(typeof(AudioSource))).volume = volume;
		return sound;
	}

	public Scene()
	{
		// Clearing live drops the objects of any earlier scene, so Boot and Frame reach only this
		// one's; building a second Scene cuts the first off from frames.
		GameObject.live.Clear();
		var camera = Make("Main Camera", null, true, typeof(Camera), typeof(EmotionManager), typeof(FilmEffect), typeof(DirtFlicker), typeof(Fisheye));
		var emotion = (EmotionManager)camera.GetComponent(typeof(EmotionManager));
		// EmotionManager.DuckAudio later sets each to a quarter of its initialVolume, and the quit
		// test expects 0.2 and 0.1.
		emotion.mySounds = new[] { Ambient("Rain", 0.8f), Ambient("Hum", 0.4f) };
		var film = (FilmEffect)camera.GetComponent(typeof(FilmEffect));
		film.DirtAmount = 0.6f;
		film.ReflectionAmount = 0.4f;

		// Clips: [4] viewed, [7] the player's tag, [10] to [14] the plot flags that a clip unlocks.
		db = Add<NewUIDatabase>("Database", null);
		// Six rows of 15 cells: clips 0 and 1 start viewed, only clip 1 is tagged, and clip i
		// unlocks flag i, so clip 5 unlocks none.
		for (int i = 0; i < 6; i++)
		{
			var row = new ArrayList(new object[15]);
			row[0] = "Clip " + i;
			row[4] = i < 2;
			row[7] = i == 1 ? "suspect" : "";
			for (int flag = 0; flag < 5; flag++) row[10 + flag] = flag == i;
			db.dataUID.Add(row);
		}
		db.databaseMaximumQuery = 6;

		var main = Make("Main Window", null, true);
		db.myTextField = Add<InputField>("Search", main.transform);
		db.summaryText = Add<Text>("Summary", main.transform);
		// These containers hold children named by clip index, which NewUIDatabase fills and parses
		// back.
		db.queryContainer = Make("Results", main.transform, true);
		db.favesContainer = Make("Favourites", main.transform, true);
		db.detailText = Add<Text>("Detail", main.transform);
		history = Add<HistoryShower>("History Button", null);
		history.historyPanel = Make("History", null, false);
		db.historyText = Add<Text>("History Text", history.historyPanel.transform);

		var settings = Add<SettingsWindow>("Settings", null, false);
		settings.myDB = db;
		settings.mytoggle = Add<Toggle>("Subtitles", settings.transform);
		settings.glareToggle = Add<Toggle>("Glare", settings.transform);
		settings.filmEffect = film;
		settingsToggle = Add<ToggleGUI>("Settings Button", null);
		settingsToggle.obj = settings.gameObject;

		// The player and ClipDetail share one object and one MoviePlayer: a 20 s movie at rate 1
		// gains 1/30 s each frame until it reaches its length.
		var video = Make("Video", null, true, typeof(MoviePlayer), typeof(ClipDetail));
		var movie = (MoviePlayer)video.GetComponent(typeof(MoviePlayer));
		movie.length = 20;
		movie.rate = 1;
		var clip = (ClipDetail)video.GetComponent(typeof(ClipDetail));
		clip.myVT = movie;
		var slider = Make("Slider", video.transform, true, typeof(Slider), typeof(VideoSlider));
		videoSlider = (VideoSlider)slider.GetComponent(typeof(VideoSlider));
		videoSlider.myVT = movie;
		videoSlider.mySlider = (Slider)slider.GetComponent(typeof(Slider));
		videoSlider.myClip = clip;
		dragger = (SliderDragger)Make("Handle", slider.transform, true, typeof(Image), typeof(SliderDragger)).GetComponent(typeof(SliderDragger));
		dragger.myVT = movie;

		var fragments = Add<FragmentManager>("Fragments", null);
		fragments.myDB = db;
		fragments.fragments = Enumerable.Range(0, 5).Select(i => Make("Fragment " + i, fragments.transform, false)).ToArray();

		var chat = Add<ChatBox>("Chat", null);
		chat.myChatContainer = Make("Chat Lines", chat.transform, true);
		chat.myChatButton = Add<Button>("Chat Button", chat.transform);
		chat.myInputField = Add<InputField>("Chat Input", chat.transform);

		saveLoad = Add<SaveLoad>("SaveLoad", null);
		saveLoad.myMegaDatabase = db;
		// Tests pick windows by index (0 main, 1 history, 4 fragments), so reordering this array
		// changes what they check.
		saveLoad.windows = new[] { main, history.historyPanel, settings.gameObject, video, fragments.gameObject };
		saveLoad.settingsWindow = settings;
		saveLoad.fragmentWindow = fragments;
		saveLoad.myChatContainer = chat.myChatContainer;
		saveLoad.myChatBox = chat;
		saveLoad.myChatIcon = (ChatIconMaster)Make("Chat Icon", null, true, typeof(Image), typeof(ChatIconMaster)).GetComponent(typeof(ChatIconMaster));

		db.desktopContainer = Make("Desktop", null, true);
		db.recycleBin = Make("Recycle Bin", null, true);
		// Notes and Tapes sit on the desktop at x 10 and 90, Old Mail in the bin, all at y 20.
		foreach (var (name, container, x) in new[] { ("Notes", db.desktopContainer, 10f), ("Tapes", db.desktopContainer, 90f), ("Old Mail", db.recycleBin, 10f) })
			((RectTransform)Make(name, container.transform, true).transform).anchoredPosition = new Vector2(x, 20);

		transition = Add<TransitionManager>("Transition", null);
		transition.myDB = db;
		transition.myChat = chat;
		transition.mySaveLoad = saveLoad;
		transition.myParentPanel = (RectTransform)Make("Panel", null, true).transform;
		transition.myParentPanel.sizeDelta = new Vector2(800, 600);
		transition.FadeToBlackImage = Add<Image>("Fade To Black", null, false);
		transition.FadeToWhiteImage = Add<Image>("Fade To White", null, false);
		transition.soundFX = Add<AudioSource>("Quit Sound", null);
		transition.creditsCamera = Add<Camera>("Credits Camera", null, false);
		transition.startCamera = (Camera)camera.GetComponent(typeof(Camera));
		transition.fTube1 = Add<FluroTubeManager>("Tube 1", null);
		transition.fTube2 = Add<FluroTubeManager>("Tube 2", null);
		transition.faceLight = Add<LightFlicker>("Face Light", null);
		transition.myFish = (Fisheye)camera.GetComponent(typeof(Fisheye));
		transition.myEmotionManager = emotion;

		var title = Make("Title", null, true);
		// Each letter is linked from the one before it as it is made, so only the last is left
		// without a nextLetter.
		for (int i = 0; i < letters.Length; i++)
		{
			letters[i] = (TitleLetter)Make("Letter " + i, title.transform, true, typeof(Text), typeof(TurnOffWhenInvisible), typeof(TitleLetter)).GetComponent(typeof(TitleLetter));
			if (i > 0) letters[i - 1].nextLetter = letters[i];
		}
		var last = letters[letters.Length - 1];
		last.iAmTheLastOne = true;
		last.theCanvas = Add<Canvas>("Canvas", null, false);
		last.gameCamera = Add<Camera>("Game Camera", null, false);
		last.crossFader = (Image)Make("Cross Fader", null, false, typeof(Image), typeof(TurnOffWhenInvisible)).GetComponent(typeof(Image));
		last.myAudio = Add<AudioSource>("Title Music", null);
		last.mySoundFX = (AudioSource)Make("Sound FX", null, true, typeof(AudioSource), typeof(AudioFader)).GetComponent(typeof(AudioSource));
		last.mynewMusic = Add<AudioSource>("New Music", null);
		Add<SetupEventValues>("Event Setup", null);
	}

	// As Unity does when the scene loads; then the game goes on from its save, where there is one.
	public void Boot()
	{
		// Each message reaches every object before the next message starts. Awake and Start also
		// go to inactive objects, OnEnable only to active ones, and an object made during one
		// message still gets the later ones.
		foreach (string message in new[] { "Awake", "OnEnable", "Start" })
			foreach (GameObject go in GameObject.live.ToArray())
				if (message != "OnEnable" || go.activeInHierarchy) go.SendMessage(message);
		// Loading comes after Start, so saved values overwrite what the scripts set up in their
		// lifecycle messages.
		if (saveLoad.SaveExists()) saveLoad.Load();
	}

	// One frame at 30 a second: Update to every active object of the loaded scene.
	public void Frame()
	{
		// Time.time sums float steps, so 30 frames give about 1 s, not exactly 1 s; the tests
		// compare with ranges.
		Time.deltaTime = 1 / 30f;
		Time.time += Time.deltaTime;
		// The snapshot keeps objects made during this frame out until the next one. The Contains
		// check skips any object destroyed earlier in the same frame, or cleared by a scene load.
		foreach (GameObject go in GameObject.live.ToArray())
			if (go.activeInHierarchy && GameObject.live.Contains(go)) go.SendMessage("Update");
	}

	public void Frames(float seconds)
	{
		// Rounds to whole frames: 0.97 s gives 29 frames, 2.1 s gives 63.
		for (int i = 0; i < Math.Round(seconds * 30); i++) Frame();
	}

	// Fires the UI event that a word names; returns the scene that goes on (a new one where quitting reloaded it), or null for an unknown word.
	public Scene Fire(string word)
	{
		var settings = saveLoad.settingsWindow;
		var handle = (CanvasRenderer)dragger.GetComponent(typeof(CanvasRenderer));
		// A word such as wait:2.5 splits into a name and an argument; wait and scrub parse it with
		// the invariant culture, so the decimal point is a dot.
		string[] parts = word.Split(':');
		switch (parts[0])
		{
			case "title":
				// Runs frames until the last letter reaches state 2, about 8 s in the tests.
				letters[0].KickOff();
				while (letters[letters.Length - 1].state != 2) Frame();
				break;
			case "wait": Frames(float.Parse(parts[1], CultureInfo.InvariantCulture)); break;
			case "history": history.ShowHistory(); break;
			case "settings": settingsToggle.Toggle(); break;
			case "subs":
				settings.mytoggle.isOn = !settings.mytoggle.isOn;
				settings.ChangeSubsOption();
				break;
			case "glare":
				settings.glareToggle.isOn = !settings.glareToggle.isOn;
				settings.ChangeGlareoption();
				break;
			case "scrub":
				// A light grey handle stands for pressing it and white for letting go; in the
				// tests, scrubbing to 0.5 of the 20 s movie gives 10 s.
				handle.SetColor(new Color(0.78f, 0.78f, 0.78f, 1));
				videoSlider.mySlider.value = float.Parse(parts[1], CultureInfo.InvariantCulture);
				videoSlider.OnValueChanged();
				break;
			case "release":
				handle.SetColor(Color.white);
				dragger.CheckSpeed();
				break;
			case "save": saveLoad.Save(); break;
			case "exists": Console.WriteLine("save exists: " + saveLoad.SaveExists()); break;
			case "delete": saveLoad.DeleteSave(); break;
			case "dump": saveLoad.DebugDump(); break;
			case "load":
				if (saveLoad.SaveExists()) saveLoad.Load();
				else Console.WriteLine("no save to load");
				break;
			case "quit":
				bool reloaded = false;
				Action<UnityEngine.SceneManagement.Scene, LoadSceneMode> onLoaded = (s, m) => reloaded = true;
				// The handler records whether Quit's fading ended in a scene load. It is removed
				// afterwards, so later loads don't reach this closure.
				SceneManager.sceneLoaded += onLoaded;
				transition.Quit();
				while (transition.fading) Frame();
				SceneManager.sceneLoaded -= onLoaded;
				if (!reloaded) break;
				// The reload cleared live, so this scene's objects get no more frames; a new scene
				// is built and booted in their place and returned.
				var next = new Scene();
				next.Boot();
				return next;
			default: return null;
		}
		return this;
	}
}
