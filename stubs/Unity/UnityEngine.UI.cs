// Stand-in for Unity's UI types (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
// only the members the app's scripts call. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class ScrollRect : Component
	{
		public float verticalNormalizedPosition;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}
	}
}
