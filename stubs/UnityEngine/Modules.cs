// Stand-in for the Unity engine's UI, SceneManagement and ad service (Advertisements) namespaces.
// Not Unity; see README.
using System;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1f;

		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp(value, 0f, 1f);
		}
	}
}

namespace UnityEngine.SceneManagement {
	// Only so that GameManager's using finds the namespace; no script loads a scene.
	public static class SceneManager {
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	// The ad service's stand-in: an ad is printed and reported as watched to the end.
	public static class Advertisement {
		static bool initialized;
		public static bool isShowing { get; private set; }

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady(string placementId) {
			return initialized;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			Console.WriteLine("ad " + placementId);
			isShowing = true;
			showOptions.resultCallback(ShowResult.Finished);
			isShowing = false;
		}
	}
}
