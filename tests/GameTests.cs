/*
 * Checks through a fresh scene what the scripts do: a save and load round trip, where the save
 * file lies, the debug dump, settings, quitting and the credits, the title letters, the video
 * slider and the panels. Building a Scene clears the live list, so a second Scene and Boot after
 * Save act as a restart of the game, and that Boot loads the save.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test drives a fresh scene of the start's as the program does, with the saves in a folder of its own.
public class GameTests
{
	readonly Scene scene;

	public GameTests()
	{
		// A new temporary folder per test, so one test's save is never loaded by another test's
		// Boot.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		scene = new Scene();
		scene.Boot();
	}

	static string[] Names(GameObject container) => container.transform.Cast<Transform>().Select(t => t.gameObject.name).ToArray();

	[Fact]
	public void LoadRestoresWhatSaveWrote()
	{
		var db = scene.db;
		var chat = scene.saveLoad.myChatBox;
		((ArrayList)db.dataUID[2])[4] = true;
		((ArrayList)db.dataUID[4])[7] = "ghost";
		db.historyList.Add("cat");
		db.historyList.Add("dog");
		db.favedClips = new[] { 5, 2 };
		db.FillFavorites();
		db.FillQuery(new[] { 3, 1 });
		db.subtitlesEnabled = db.glareEnabled = true;
		db.myTextField.text = "tape";
		db.summaryText.text = "2 found";
		db.DoTextBox(4, null);
		var windows = scene.saveLoad.windows;
		scene.history.ShowHistory();
		windows[1].transform.position = new Vector3(30, 40, 0);
		windows[0].SetActive(false);
		windows[4].SetActive(false);
		// Four lines in grey, red, blue and green; loading is expected to bring green back as dark
		// grey (0.2 each) and the rest unchanged.
		foreach (var color in new[] { Color.grey, Color.red, Color.blue, new Color(0, 1, 0, 1) }) chat.ReloadAddText("line", color);
		chat.state = "Talking";
		chat.waitingForResponse = true;
		chat.myInputField.interactable = false;
		chat.myChatButton.gameObject.SetActive(false);
		// Notes goes to the bin at (5, 6). It is back there only after the first frame, since
		// NewUIDatabase.Update places the saved icons.
		var notes = (RectTransform)db.desktopContainer.transform.Find("Notes");
		notes.SetParent(db.recycleBin.transform);
		notes.anchoredPosition = new Vector2(5, 6);
		scene.saveLoad.Save();

		var next = new Scene();
		next.Boot();
		db = next.db;
		Assert.Equal(new object[] { true, true, true, false, false, false }, db.dataUID.Cast<ArrayList>().Select(row => row[4]));
		Assert.Equal("ghost", ((ArrayList)db.dataUID[4])[7]);
		Assert.Equal(3, db.recordsRead);
		Assert.Equal(new[] { 1, 1, 1, 0, 0 }, db.plotFlags);
		Assert.Equal(new[] { true, true, true, false, false }, next.saveLoad.fragmentWindow.fragments.Select(f => f.activeSelf));
		Assert.Equal("cat\ndog\n", db.historyText.text);
		Assert.Equal(new[] { "5", "2" }, Names(db.favesContainer));
		Assert.Equal(new[] { "3", "1" }, Names(db.queryContainer));
		var settings = next.saveLoad.settingsWindow;
		Assert.True(db.subtitlesEnabled && db.glareEnabled && settings.mytoggle.isOn && settings.glareToggle.isOn);
		Assert.False(settings.filmEffect.enabled);
		Assert.Equal(new[] { true, true, false, true, false }, next.saveLoad.windows.Select(w => w.activeSelf));
		Assert.Equal(30, next.saveLoad.windows[1].transform.position.x);
		Assert.Equal(40, next.saveLoad.windows[1].transform.position.y);
		Assert.Equal("tape", db.myTextField.text);
		Assert.Equal("2 found", db.summaryText.text);
		Assert.Equal(4, db.lastDetailID);
		Assert.Equal("ghost", db.detailText.text);
		chat = next.saveLoad.myChatBox;
		var lines = chat.myChatContainer.transform.Cast<Transform>().Select(t => (Text)t.GetComponent(typeof(Text))).ToArray();
		Assert.All(lines, line => Assert.Equal("line", line.text));
		Assert.Equal(new[] { Color.grey, Color.red, Color.blue, new Color(0.2f, 0.2f, 0.2f, 1) }, lines.Select(line => line.color));
		Assert.Equal("Talking", chat.state);
		Assert.True(chat.waitingForResponse);
		Assert.False(chat.firstTime || chat.myInputField.interactable || chat.myChatButton.gameObject.activeSelf);
		Assert.True(next.saveLoad.myChatIcon.initialized && next.saveLoad.myChatIcon.faded);

		// Now the saved icons are placed: Tapes stays on the desktop, and Notes joins the bin
		// after Old Mail because SetParent appends it.
		next.Frame();
		Assert.Equal(new[] { "Tapes" }, Names(db.desktopContainer));
		Assert.Equal(new[] { "Old Mail", "Notes" }, Names(db.recycleBin));
		Assert.Equal(5, ((RectTransform)db.recycleBin.transform.Find("Notes")).anchoredPosition.x);
		Assert.Equal(6, ((RectTransform)db.recycleBin.transform.Find("Notes")).anchoredPosition.y);
	}

	[Fact]
	public void SaveFileLiesInTheDataPathOrTheExternalDirectory()
	{
		var saveLoad = scene.saveLoad;
		Assert.Equal(Application.persistentDataPath + "/SaveData.cjc", saveLoad.GetFilePath());
		Assert.False(saveLoad.SaveExists());
		saveLoad.DeleteSave();
		saveLoad.Save();
		Assert.True(saveLoad.SaveExists());
		saveLoad.DeleteSave();
		Assert.False(saveLoad.SaveExists());

		string external = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", external);
		// Once an AndroidPermissions object exists, the save is expected in the folder named by
		// EXTERNAL_STORAGE.
		new GameObject("Permissions", typeof(AndroidPermissions));
		saveLoad.Save();
		Assert.True(File.Exists(external + "/SaveData.cjc"));
	}

	[Fact]
	public void DebugDumpPrintsViewedFlagsAndSearches()
	{
		scene.db.historyList.Add("cat");
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		scene.Fire("dump");
		Console.SetOut(console);
		// Output is captured because the dump prints it. Clips 0 and 1 start viewed, so only those
		// flags read True, and the last empty entry stands for the final newline.
		string[] expected = { "flag(0) = True", "flag(1) = True", "flag(2) = False", "flag(3) = False", "flag(4) = False", "flag(5) = False", "history: cat", "" };
		Assert.Equal(string.Join(Environment.NewLine, expected), output.ToString());
	}

	[Fact]
	public void SettingsReachTheDatabaseAndTheFilmEffect()
	{
		var settings = scene.saveLoad.settingsWindow;
		// With both settings on, opening the window is expected to tick both toggles and switch
		// the film effect off; turning glare off switches the effect back on.
		scene.db.subtitlesEnabled = scene.db.glareEnabled = true;
		scene.Fire("settings");
		Assert.True(settings.mytoggle.isOn && settings.glareToggle.isOn);
		Assert.False(settings.filmEffect.enabled);
		scene.Fire("glare");
		Assert.False(scene.db.glareEnabled);
		Assert.True(settings.filmEffect.enabled);
		scene.Fire("subs");
		Assert.False(scene.db.subtitlesEnabled);

		// A refresh in the same frame as the database change is expected to keep the old glare
		// tick; after one frame the tick follows the database.
		scene.db.glareEnabled = true;
		settings.RefreshSettings();
		Assert.False(settings.glareToggle.isOn);
		scene.Frame();
		settings.RefreshSettings();
		Assert.True(settings.glareToggle.isOn);
		Assert.False(settings.filmEffect.enabled);
	}

	[Fact]
	public void QuitShowsTheCreditsOnceThenReloads()
	{
		var transition = scene.transition;
		var sounds = transition.myEmotionManager.mySounds.Select(s => (AudioSource)s.GetComponent(typeof(AudioSource))).ToArray();
		scene.saveLoad.myChatBox.state = "LockedOff";
		transition.Quit();
		// A second Quit during the fade is expected to keep this end time.
		float end = transition.timetoDie;
		scene.Frame();
		transition.Quit();
		Assert.Equal(end, transition.timetoDie);
		// After 29 frames the test expects about 600 by 400 from 800 by 600, dirt near 0.25 from
		// 0.6, reflection near 0.17 from 0.4, and the ambient volumes at a quarter.
		scene.Frames(0.97f);
		Assert.InRange(transition.myParentPanel.sizeDelta.x, 595, 605);
		Assert.InRange(transition.myParentPanel.sizeDelta.y, 395, 405);
		var film = (FilmEffect)transition.myEmotionManager.GetComponent(typeof(FilmEffect));
		Assert.InRange(film.DirtAmount, 0.25, 0.26);
		Assert.InRange(film.ReflectionAmount, 0.168, 0.172);
		Assert.Equal(new[] { 0.2f, 0.1f }, sounds.Select(s => s.volume));
		while (transition.fading) scene.Frame();
		Assert.True(transition.creditsCamera.gameObject.activeSelf);
		Assert.False(transition.fTube1.gameObject.activeSelf || transition.fTube2.gameObject.activeSelf);

		// The next start loads finishedGame from the save. Quitting then reloads, so Fire returns
		// a new Scene with its credits camera off.
		var next = new Scene();
		next.Boot();
		Assert.True(next.db.finishedGame);
		var reloaded = next.Fire("quit");
		Assert.NotSame(next, reloaded);
		Assert.True(reloaded.db.finishedGame);
		Assert.False(reloaded.transition.creditsCamera.gameObject.activeSelf);
	}

	[Fact]
	public void TitleLettersFadeInTurnThenShowTheGame()
	{
		var letters = scene.letters;
		var last = letters[3];
		float start = Time.time;
		letters[0].KickOff();
		// 63 frames in, the first letter has finished, the second is fading and the others wait;
		// the title ends between 8 and 8.1 s.
		scene.Frames(2.1f);
		Assert.Equal(new[] { 2, 1, 0, 0 }, letters.Select(l => l.state));
		while (last.state != 2) scene.Frame();
		Assert.InRange(Time.time - start, 8, 8.1);
		Assert.True(last.theCanvas.gameObject.activeSelf && last.gameCamera.gameObject.activeSelf && last.crossFader.gameObject.activeSelf);
		Assert.True(last.mynewMusic.isPlaying);
		// One second later the sound effect is expected near half volume and the first letter off.
		// After 1.1 s more it is expected silent, with the fader and the last letter off.
		scene.Frames(1);
		Assert.InRange(last.mySoundFX.volume, 0.45, 0.55);
		Assert.False(letters[0].gameObject.activeSelf);
		Assert.True(last.gameObject.activeSelf);
		scene.Frames(1.1f);
		Assert.Equal(0, last.mySoundFX.volume);
		Assert.False(last.crossFader.gameObject.activeSelf || last.gameObject.activeSelf);
	}

	[Fact]
	public void SliderFollowsTheMovieAndScrubsIt()
	{
		var movie = scene.videoSlider.myVT;
		var slider = scene.videoSlider.mySlider;
		// Two seconds at rate 1 leave the movie near 2 s and the slider at position over length,
		// about 0.1.
		scene.Frames(2);
		Assert.InRange(movie.position, 1.99, 2.01);
		Assert.Equal(movie.position / 20, slider.value);
		// Scrubbing to 0.5 is expected to stop the movie at 10 s. CheckSpeed with the handle still
		// grey keeps it stopped, and after release it plays at rate 1 again.
		scene.Fire("scrub:0.5");
		scene.Frames(1);
		Assert.Equal(0, movie.rate);
		Assert.Equal(10, movie.position);
		Assert.Equal(0.5f, slider.value);
		scene.dragger.CheckSpeed();
		Assert.Equal(0, movie.rate);
		scene.Fire("release");
		scene.Frames(1);
		Assert.Equal(1, movie.rate);
		Assert.InRange(movie.position, 10.99, 11.01);
	}

	[Fact]
	public void PanelsOpenAndToggle()
	{
		scene.Fire("history");
		Assert.True(scene.history.historyPanel.activeSelf);
		var window = scene.settingsToggle.obj;
		scene.Fire("settings");
		Assert.True(window.activeSelf);
		scene.Fire("settings");
		Assert.False(window.activeSelf);
	}
}
