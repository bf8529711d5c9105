// Stand-in for the Firebase analytics service: no event leaves the machine, each one is logged.
namespace SA.Android.Firebase.Analytics {

	public static class AN_FirebaseAnalytics {
		public static void LogEvent (string evento) { UnityEngine.Debug.Log ("Analytics event: " + evento); }
	}
}
