 /*
  * Shows a Unity Ads video on a repeating timer: OnEnable initializes the Advertisement service
  * and starts the clock, Update advances it every frame, and CallTimerAds shows an ad when the
  * interval is reached, if one is ready.
  */
 using UnityEngine;
using UnityEngine.Advertisements;

 public class gestoreads : MonoBehaviour {

	public int contabannerscarsi=1;
		public bool finded;
		public bool finded2;
		public bool scoreactive;
		public bool gameactive;
		public bool showcart;
	private string popupMessage;
		private float popupTime;
		private float popupDuration;
		public float timer = 0f;
		public float timer1 = 0f;
		public float timer2 =0f;
		public float timerclicked =0f;
		public float timerAds = 0f;
		public float timerMax = 5f; 
		public float timerMax1 = 5f; 
		public float timerMax2 = 5f; 
		public float timerMaxclicked = 3f; 
		public float timerAdsMax = 240f; 
		public bool timerActive=true;
		public bool timerActive1=true;
		public bool timerActive2=true;
		public bool timerActiveClicked=true;
		public bool timerEnd = false;
		public bool timerEnd1 = false;
		public bool timerEnd2 = false;
		public bool timerEndClicked = false;
		public bool timerAdsEnd = false;
		public bool timerAdsActive=true;

	[SerializeField]
	public string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField]
	bool enableTestMode = false;

	public string zoneId;
	public int rewardQty =10;


	void OnEnable () {

		Advertisement.Initialize (androidGameId, enableTestMode);
		timer =0;
		timerEnd = false;
		timerActive=false;
		timerActive1=false;
		timerActive2=false; 
		timerActiveClicked=false;
		timerMax = 3f;
		timerAds = 0;
		// The first ad waits 120 seconds, replacing the field's 240; each later one waits 240.
		timerAdsMax = 120;
		timerAdsActive = true;
		timerAdsEnd = false;
		CallTimerAds ();
	}

	void Update()
	{
		if (timerAdsActive == true) {
			CallTimerAds ();
		}
			
			// A cleared timerAdsActive is switched back on, so the ad clock keeps running.
			if (timerAdsActive == false) {

			timerAdsActive = true;
			timerAdsEnd = false;
			CallTimerAds ();
		}



	

	}

	public void CallTimerAds()
	{

		if (!timerAdsEnd) {

			timerAds += Time.deltaTime;

			// If no ad is ready, the interval still restarts, so the next try comes a full 240
			// seconds later.
			if (timerAds >= timerAdsMax) { 
				
				if (Advertisement.IsReady ()) {
					Advertisement.Show (zoneId, new ShowOptions { resultCallback = HandleShowResult });
					Debug.Log ("ok");
				}

				timerAds = 0f;
				timerAdsMax = 240;
			}
		}
	}




	/// <summary>
	/// Only logs how the ad ended.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
