// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): there is no ad network here, so Show
// answers its callback at once, Finished once initialized, else Failed.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static bool isSupported => true;
		public static bool allowPrecache;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
		}

		public static void Show(string placement, ShowOptions options) {
			Debug.Log("[Unity Ads] interstitial: " + (placement ?? "default placement"));
			options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
