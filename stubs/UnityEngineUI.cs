// Stand-in for Unity's UI, scene and standard-asset namespaces (UnityEngine.UI, UnityEngine.SceneManagement,
// UnityStandardAssets.ImageEffects): only the members that the game's scripts, its classes and the start call.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => ((CanvasRenderer)GetComponent(typeof(CanvasRenderer))).Fade(alpha, duration);
	}

	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { }
	public class Selectable : Behaviour { public bool interactable = true; }
	public class Button : Selectable { }
	public class Toggle : Selectable { public bool isOn; }
	public class Slider : Selectable { public float value; }
	public class InputField : Selectable { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => new Scene();

		// Forgets the old scene's objects; the host builds the scene again on sceneLoaded.
		public static void LoadScene(int buildIndex, LoadSceneMode mode)
		{
			GameObject.live.Clear();
			sceneLoaded?.Invoke(new Scene { buildIndex = buildIndex }, mode);
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : UnityEngine.MonoBehaviour { }
}
