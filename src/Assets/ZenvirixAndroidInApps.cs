/*
 * Tracks three Android in-app products, keeping their ids, prices and owned flags in static fields
 * so any script can read them. Awake restores the owned flags from PlayerPrefs. String messages
 * then update this state: OnInAppLoad enables buying, PriceForAllInApps overwrites prices and
 * owned flags and then hides ads if needed, and InAppBought saves a purchase and notifies the open
 * scene and the shop. BuyInApp forwards a purchase request to the current Android activity only
 * after OnInAppLoad has reported '1'.
 */
using UnityEngine;

public class ZenvirixAndroidInApps : MonoBehaviour 
{
	public const string ID_REMOVEADS 							                = "remove_ads";
	public const string ID_UNLOCKALL 							    	        = "unlock_items";
	public const string ID_SPECIAL 								                = "special_offer";

	public static bool STATUS_REMOVEADS;
	public static bool STATUS_UNLOCKALL;
	public static bool STATUS_SPECIAL;

	/// <summary>
	/// Default display prices, replaced by PriceForAllInApps when the store reports its own prices.
	/// </summary>
	public static string PRICE_REMOVEADS 										= "$ 1.99";
	public static string PRICE_UNLOCKALL 										= "$ 2.99";
	public static string PRICE_SPECIAL 											= "$ 3.99";

	private static ZenvirixAndroidInApps instance;
	public static ZenvirixAndroidInApps Instance
	{
		get
		{
			// Falls back to a scene search when Awake has not run yet, and returns null if no such
			// object exists.
			if(instance == null)
				instance = FindObjectOfType(typeof(ZenvirixAndroidInApps)) as ZenvirixAndroidInApps;
			return instance;
		}
	}
	
	public static bool canBuyInApp;
	static System.Collections.Generic.Dictionary<string,int> dk;


	void Awake ()
	{
		instance = this;
		
		// Renames the object to the class name, so it has a fixed name whatever it was called in
		// the scene.
		gameObject.name = this.GetType().Name;
		DontDestroyOnLoad (gameObject);

		Check ();
	}

	void Check()
	{
		// A flag counts only when it holds the exact value that InAppBought writes for it; any
		// other stored value leaves the status false.
		if(PlayerPrefs.HasKey("_flag_ra") && PlayerPrefs.GetInt("_flag_ra") == 123324)
		{
			STATUS_REMOVEADS = true;                                                 
		}
		
		if(PlayerPrefs.HasKey("_flag_ua") && PlayerPrefs.GetInt("_flag_ua") == 1782)
		{
			STATUS_UNLOCKALL = true;                                                 
		}
		
		if(PlayerPrefs.HasKey("_flag_so") && PlayerPrefs.GetInt("_flag_so") == 34524)
		{
			STATUS_SPECIAL = true;                                                 
		}
	}

	void Set()
	{
		// The special offer removes ads too, as it does in InAppBought.
		if(STATUS_REMOVEADS || STATUS_SPECIAL)
		{
			// Hide ad(s)!
			ZenvirixCMS.Instance.RemoveAds ();
		}
	}
	
	void OnInAppLoad(string fullsg)
	{
		// The message has the form 'X#Y' and only the first field is used. Buying is enabled when
		// that field is exactly '1', and nothing here sets it back to false.
		string[] split = fullsg.Split ('#');
		string ad = split [0];
		string flag = split [1];
		
		if (ad.Equals ("1")) {
			canBuyInApp = true;
		}
	}
	
	void InAppBought (string message)
	{
		string[] split = message.Split ('#');
		string scoupon = split [0];
		string sflag = split [1];
		
		// Only a second field of '0' counts as a completed purchase. An unknown id with '0' still
		// reaches Save and the shop refresh.
		if (sflag == "0") {
			switch (scoupon) {
			case ID_REMOVEADS:
				PlayerPrefs.SetInt("_flag_ra", 123324);
				STATUS_REMOVEADS = true;

				ZenvirixCMS.Instance.RemoveAds();

				GameObject.Find("Canvas").GetComponent<MenuManager>().RemoveNativeAds();

				ZenvirixCMS.Instance.HideBanner ();

				break;
			case ID_UNLOCKALL:
				PlayerPrefs.SetInt("_flag_ua", 1782);
				STATUS_UNLOCKALL = true;

				// Only these two scenes are told about the unlock here; other scenes are not
				// notified.
				if (Application.loadedLevelName == "DressUp") {
						GameObject.Find ("DressUpSalonController").GetComponent<DressUpSalonConroller> ().OnUnlockItemsBought ();
				}else if (Application.loadedLevelName == "FacePaintSalon") {
						GameObject.Find ("FacePaintSalon").GetComponent<FacePaintSalonController> ().OnUnlockItemsBought ();
				}

				break;	
			case ID_SPECIAL:
				PlayerPrefs.SetInt("_flag_so", 34524);
				STATUS_SPECIAL = true;

				if (Application.loadedLevelName == "DressUp") {
						GameObject.Find ("DressUpSalonController").GetComponent<DressUpSalonConroller> ().OnUnlockItemsBought ();
				}else if (Application.loadedLevelName == "FacePaintSalon") {
						GameObject.Find ("FacePaintSalon").GetComponent<FacePaintSalonController> ().OnUnlockItemsBought ();
				}

				ZenvirixCMS.Instance.RemoveAds ();

				GameObject.Find("Canvas").GetComponent<MenuManager>().RemoveNativeAds();

				ZenvirixCMS.Instance.HideBanner ();
					
				break;
			}
			
			PlayerPrefs.Save ();
			
			// Refreshes the shop UI after each accepted purchase message, when the menu has a shop
			// object.
			GameObject shopObj = GameObject.Find("Canvas").GetComponent<MenuManager>().shop;
			
			if(shopObj != null)
			{
				Debug.Log("DECORATE SHOP!");
				shopObj.GetComponent<Shop>().DecorateShop();
			}
			
		}
	}
	
	void PriceForAllInApps (string fullmsg)
	{
		// Entries are separated by '!' and each has the form 'id#price#owned'. For example,
		// 'remove_ads#$ 0.99#true' sets PRICE_REMOVEADS to '$ 0.99' and STATUS_REMOVEADS to true.
		// Unknown ids are ignored.
		string[] arrayStr = fullmsg.Split ('!');

		for(int i = 0; i < arrayStr.Length; i++)
		{
			Debug.Log("inAppInfo "+i+" "+arrayStr[i]);
			string[] infoStr = arrayStr[i].Split('#');
			string ID = infoStr[0];
			string price = infoStr[1];
			string ownedInApp = infoStr[2];
			bool statusInApp = false;
			// Any owned text containing 'true' counts. Because false is written for every listed
			// id, this can also clear a flag that was restored from PlayerPrefs.
			if(ownedInApp.Contains("true"))
			{
				statusInApp = true;
			}
			
			switch(ID)
			{
			case(ID_REMOVEADS):
			{
				PRICE_REMOVEADS = price;
				STATUS_REMOVEADS = statusInApp;
				break;
			}
			case(ID_UNLOCKALL):
			{
				PRICE_UNLOCKALL = price;
				STATUS_UNLOCKALL = statusInApp;
				break;
			}
			case(ID_SPECIAL):
			{
				PRICE_SPECIAL = price;
				STATUS_SPECIAL = statusInApp;
				break;
			}
			}
		}
		
		// Runs once after all entries are read, so ads are hidden based on the final flags.
		Set ();
	}

	
	void CantBuyPopUp()
	{
		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("Shop not available", "Purchases are not available, please try again later.");
	}
	
	public void BuyInAppFAKE(string ID){

	}
	
	//CALL TO JAVA FOR BUYING IN APP
	public void BuyInApp(string ID)
	{
		// Without a prior '1' from OnInAppLoad, the request is not sent and the user sees a popup
		// instead.
		if (canBuyInApp) {
			try{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						// Passes the id to a BuyInApp method on the current Unity activity;
						// nothing is awaited here.
						androidObject.Call("BuyInApp", ID.ToString());
					}
				}
			}catch{
				// Any exception from the Java call is logged and swallowed, and no popup is shown.
				Debug.Log("Error Contacting Android - BuyInApp! "+ID);
			}
			
		} else {
			CantBuyPopUp();
			Debug.Log("Can't buy in-app! "+ID);
		}
	}
}
