using UnityEngine;

public class ZenvirixCMS : MonoBehaviour 
{

	//
	// ID of interstitial showed at the beginning of the app.
	//
	public static int START_INTERSTITIAL_ID 											= 4;
	
	//
	// ID of videoReward.
	//
	public const string REWARD_VIDEO 								     	            	= "6";

	//
	// ID of banner.
	//
	public const int BANNER 										                        = 1;
	
	//
	// ID of interstitial shown when closing the theme.
	//
	public const int CHANGE_SCREENS_INTERSTITIAL 							           	= 2;

	//
	// ID of interstitial shown when going to Menu and when app has been started certain times.
	//
	public const int HOME_AND_REPEAT_INTERSTITIAL 									    = 3;
	
	//
	// ID of interstitial shown when going from Photo to Background Screen and vice versa.
	//
	public const int PHOTO_AND_BACKGROUND_INTERSTITIAL 						    		= 2;
	
	//
	// ID of interstitial shown when exiting the app.
	//
	public const int EXIT_INTERSTITIAL 									   			    = 5;
	
	//
	// If startInterstitial CMS is initialized.
	//
	public static bool CMSinitialized                                                   = false;

	//
	// Singleton instance.
	//
	private static ZenvirixCMS instance;
	public static ZenvirixCMS Instance
	{
		get
		{
			if(instance == null)
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			return instance;
		}
	}
	
	//
	// Is banner ready?
	//
	public static bool bannerReady;

	//
	// Is banner visible?
	//
	public static bool bannerVisible;

	//
	// Is startInterstitial shown?
	//
	public static bool startInterstitialShown;

	//
	// Is startInterstitial ready?
	//
	public static bool startInterstitialReady;

	//
	// If Interstitial is loaded.
	//
	public bool adLoaded;

	//
	// Can show interstitial after backButtonClick?
	//
	public static bool canShowInterstitial                                              = false;
	
	//
	// Is StartInterstitial shown?
	//
	public static bool startInterstitialVisible                                         = false;

	//
	// Used to prevent resume Interstitial when it's showed.
	//
	public bool exitIntertitialShown;

	private string optionID;
	private string fieldID;

	void Awake ()
	{
		gameObject.name = this.GetType().Name;
		DontDestroyOnLoad (gameObject);
	}
	
	void Start()
	{
	
	}
	
	//
	// Callback function if startInterstitial is shown.
	//
	public void OnStartInterstitialShown()
	{
		startInterstitialVisible = true;
	}
	
	//
	// Callback function if startInterstitial is closed.
	//
	public void OnStartInterstitialClosed()
	{
		startInterstitialVisible = false;
	}

	//
	// Callback function if exitInterstitial is shown.
	//
	public void OnExitInterstitialShown()
	{
		exitIntertitialShown = true;
	}

	//
	// Callback function if bannerVisible. Message contains banner state.
	//
	public void OnBannerShown(string s)
	{
		bannerVisible = true;
	}

	//
	// Callback function if banner is available. Message contains if being is available.
	//
	public void OnBannerAvailability(string message)
	{
		string[] split = message.Split ('#');
		string availability = split [0];
		string ID = split [1];
		
		float timei = Time.realtimeSinceStartup;
		
		if (availability == "Available") {
			
			if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
			{
				ShowBanner(int.Parse(ID));
			}
			
		} else if (availability == "Unavailable") {
			
			if(bannerVisible)
			{
				HideBanner();
			}
			
			bannerVisible = false;

		} else {
			Debug.Log("UNITY : UNKNOWN BANNER SWITCH MESSAGE");
		}
	}
	
	//
	// Callback function if CMS is ready with initializing. Message contains information if CMS is ready.
	//
	void OnCMSReady(string msg)
	{
		switch (msg) {
		case "true":
			Debug.Log ("CMS je inicijalizovan :)");
			break;
			
		case "false":
			Debug.Log ("Doslo je do greske, CMS jos uvek nije inicijalizovan!");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji OnCMSReady");
			break;
		}
	}
	
	//
	// Displays message on the screen. For testing purposes.
	//
	void ShowMessage(string msg)
	{	
		Debug.Log ("showMessage "+msg);
	}
	
	//
	// Callback function if message from server has arrived.
	//
	void ReturnedValueFromServer(string msg)
	{
		string[] split = msg.Split ('#');
		string yourValue = split [0];
		string option_ID = split [1];
		string field_ID = split [2];
		
		switch (option_ID) {
		case "10":
			switch (field_ID) {
			case "83":
				Debug.Log ("Procitana vrednost sa servera je: "+ yourValue + " , za optionID: " +option_ID + " , za fieldID: " +field_ID);
				break;
				
			default:
				Debug.Log ("GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela");
				break;
			}
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela");
			break;
		}
	}

	void BannerStatus(string message)
	{	
		switch (message) {
		case "Ready":
			Debug.Log("BANNER READY");
			bannerReady = true;
			break;
			
		case "NotReady":
			Debug.Log ("BANNER UNAVAILABLE");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji BannerStatus");
			break;
		}
	}

	//
	// Callback function if videoReward is ready. Message contains form #Ready, #NotReady, #Started, #Ended, #Reward and its ID.
	//
	void VideoRewardStatus(string fullMessage)
	{
		string[] split = fullMessage.Split ('#');
		string message = split [0];
		string ID = split [1];
		
		switch (ID) {
		case "6":
			switch (message) {
			case "Ready":
				Debug.Log ("VIDEO IS READY ID " + ID);
				ShowVideoReward(int.Parse(REWARD_VIDEO));
				break;
				
			case "NotReady":
				Debug.Log ("VIDEO IS NOT READY ID " + ID);
				GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("Video not available", "Video is not available, please try again later.");
				break;
				
			case "Started":
				Debug.Log ("VIDEO AD STARTED");
				break;
				
			case "Ended":
				Debug.Log ("VIDEO AD ENDED");
				break;
				
			case "Reward":
				Debug.Log ("CE DOBIJES REWARD");
					
				if (Application.loadedLevelName == "DressUp") {
					GameObject.Find ("DressUpSalonController").GetComponent<DressUpSalonConroller> ().OnUnlockItemVideo ();
				}else if (Application.loadedLevelName == "FacePaintSalon") {
					GameObject.Find ("FacePaintSalon").GetComponent<FacePaintSalonController> ().OnUnlockItemVideo ();
				}
				
				break;
			default:
				Debug.Log ("Losa poruka prosledjena VideoADAlert-u za ID: " + ID);
				break;
			}
			break;
		}
	}

	//
	// Callback function if reklama is ready. Message contains if Ad is ready and its ID.
	//
	void ADstatus(string fullMessage)
	{
		string[] split = fullMessage.Split ('#');
		string message = split [0];
		string ID = split [1];
		
		switch (message) {
		case "Ready":
			Debug.Log ("Reklama sa ID: " + ID + " je spremna");
			break;
			
		case "NotReady":
			Debug.Log ("Reklama sa ID: " + ID + " nije spremna");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji ADstatus");
			break;
		}
	}

	
	//
	// Callback function if reklama is ready. Message contains if Interstitial is ready and its ID.
	//
	void InterstitialStatus(string fullMessage)
	{
		string[] split = fullMessage.Split ('#');
		string message = split [0];
		string ID = split [1];
		
		switch (message) {
		case "Ready":
			Debug.Log ("Interstitial sa ID-jem: " + ID + " je dostupan");
			
			break;
			
		case "NotReady":
			if(int.Parse(ID) == EXIT_INTERSTITIAL)
			{
				exitIntertitialShown = true;
			}
			
			Debug.Log ("Interstitial sa ID-jem: " + ID + " nije dostupan");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}

	void StickeeStatus(string fullMessage)
	{
		string[] split = fullMessage.Split ('#');
		string message = split [0];
		string ID = split [1];
		
		switch (message) {
		case "Ready":
			Debug.Log ("StickeeAd sa ID-jem: " + ID + " je dostupan");
			ShowStickeeAds (int.Parse (ID));
			break;
			
		case "NotReady":
			Debug.Log ("StickeeAd sa ID-jem: " + ID + " nije dostupan");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}
	
	//
	// Callback function for getting current date from server with Android. Message contains current date from the server with #.
	//
	void CurrentTime(string date)
	{
		Debug.Log ("Trenutno vreme na serveru je: " + date);
	}
	
	//
	// Android. Remove ads for InApp Purchasing.
	//
	public void RemoveAds()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("RemoveAds");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}

	//
	// Android. Check if banner is available via IDs.
	//
	public void IsBannerAvailable(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("IsBannerAvailable", ""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Show banner via IDs.
	//
	public void ShowBanner(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("ShowBanner", ""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}

	}
	
	//
	// Android. Hide banner.
	//
	public void HideBanner()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("HideBanner");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Check if interstitial is available via IDs.
	//
	public void IsInterstitialAvailable(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("IsInterstitialAvailable",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Show interstitial via IDs.
	//
	public void ShowInterstitial(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("ShowInterstitial",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Show startInterstitial via IDs.
	//
	public void ShowStartInterstitial(int ID)
	{
		startInterstitialShown = true;
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("ShowStartInterstitial",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Show exitInterstitial via IDs.
	//
	public void ShowExitInterstitial(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("ShowExitInterstitial",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}

	//
	// Android. Check if videoReward is available.
	//
	public void IsVideoRewardAvailable(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("IsVideoRewardAvailable",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Show videoReward via ID.
	//
	public void ShowVideoReward(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("ShowVideoReward",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Show stickeeAds via ID.
	//
	public void ShowStickeeAds(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("ShowStickeeAds",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Hide StickeeAds.
	//
	public void HideStickeeAds(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("HideStickeeAds",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Check if StickeeAds is available.
	//
	public void IsStickeeAdsAvailable(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("IsStickeeAdsAvailable",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}

	//
	// Android. Contact server for getting current date.
	//
	public void GetCurrentTimeFromServer()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("GetCurrentTimeFromServer");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}

	//
	// Android. Method for source interface.
	//
	public void GetValueFromServer(int serverOptionID, int serverFieldID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("getValueFromServer",""+serverOptionID, ""+serverFieldID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Android. Method for source interface after button click. Call SetOptionIDByButton and SetFieldIDByButton before.
	//
	public void GetValueFromServerByButton()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("getValueFromServer",optionID.ToString(),fieldID.ToString());
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Using with GetValueFromServerByButton.
	//
	public void SetOptionIDByButton(int option_ID)
	{
		optionID = "" + option_ID;
	}

	//
	// Using with GetValueFromServerByButton.
	//
	public void SetFieldIDByButton(int field_ID)
	{
		fieldID = "" + field_ID;
	}
	
	//
	// Android. Check if needd ad is ready for showing.
	//
	public void IsADreadyForActionForID(int ID)
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("IsADreadyForActionForID",""+ID);
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}

	//
	// Android. To show prosessDialog on CMS Loading.
	//
	public void CMSLoadingStarted()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("CMSLoadingStarted");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}

	//
	// Android. To hide prosessDialog on CMS Loading.
	//
	public void CMSLoadingHidden()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("CMSLoadingHidden");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Callback function to hide fake loading.
	//
	public void HideFakeLoadingCallback(string message)
	{	
		FakeLoading.Instance.SetShowFakeLoading();
	}

	//
	// Callback function with message about startInterstitial availability.
	//
	public void SetStartInterstitialAvailability(string message)
	{
		if (int.Parse (message) > 0) {
			START_INTERSTITIAL_ID = int.Parse(message);
			startInterstitialReady = true;
		} else {
			startInterstitialReady = false;
		}
	}
	
	//
	// Android. Method for startInterstitial which shows before splash is shown.
	//
	public void StartInterstitialBeforeSplashFinished()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("StartInterstitialBeforeSplashFinished");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
	
	//
	// Callback function if Interstitial is successfully loaded.
	//
	public void HandleOnAdLoaded(string message)
	{
		START_INTERSTITIAL_ID = int.Parse (message);
		adLoaded = true;
		StartInterstitialIntro.Instance.SpeedUp();
	}
	
	//
	// Callback function if Interstitial fail to load.
	//
	public void HandleOnAdFailedToLoad(string message)
	{
		StartInterstitialIntro.Instance.SpeedUp();
	}
	
	//
	// Callback function if Interstitial is closed.
	//
	public void HandleOnAdClosed(string message)
	{
		StartInterstitialIntro.Instance.EnableFakeLoadingAndLoadSplash();
	}
	
	//
	// Android. Android callback if app started (Used with startInterstitial).
	//
	public void AppStartFinished()
	{
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidObject.Call("AppStartFinished");
				}
			}
		}catch{
			Debug.Log("Error Contacting Android!");
		}
	}
}
