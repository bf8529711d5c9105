// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached. It keeps the
// game id, logs each placement that it shows and reports the outcome of that show to its callback.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static string gameId;

		public static void Initialize (string id, bool testMode) {
			gameId = id;
			Debug.Log ("Advertisement: initialised for " + id);
		}

		public static bool IsReady () { return gameId != null; }

		public static void Show (string placementId, ShowOptions options) {
			Debug.Log ("Advertisement: showing " + placementId);
			options.resultCallback (IsReady () ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
