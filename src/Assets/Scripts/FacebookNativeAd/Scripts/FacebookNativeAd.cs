/*
 * Shows an Audience Network native ad in a UI panel, with a fallback child for dual-ad setups.
 * LoadAd creates a fresh NativeAd, wires its callbacks and sends the request. On success the texts
 * are filled at once, while the images arrive through coroutines and OnGUI copies them into the
 * UI. On failure HideNativeAd switches to the fallback. The loadOnlyOnce field is shared by Awake,
 * LoadAd, the delay coroutine and OnBecameVisible: 0 reloads each time and every 15 seconds, 1
 * allows one more load and then becomes 2, and 2 stops the automatic load paths.
 */
using System.Collections;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (RectTransform))]
[RequireComponent(typeof (CanvasRenderer))]
public class FacebookNativeAd : MonoBehaviour
{

   
	private NativeAd nativeAd;
	public string placementID;

	[Header("Text:")]
	public Text title;

	[Header("Images:")]
	public bool hasCoverImage;
	public Image coverImage;
	public Image iconImage;

	[Header("Buttons:")]
	public Text callToAction;
	public Button callToActionButton;

	public Sprite dualAdDefaultSprite;
	public string dualAdDefaultTitle;

	public AdChoices adChoices;

	public bool dualAd;
	public bool isVisible;
	public bool loadOnAwake;
	/// <summary>
	/// Load policy read by every load path: 0 means always load, 1 means load once more and then
	/// switch to 2, and 2 means no further automatic loads. With 2, OnBecameVisible only shows
	/// again an ad that has already loaded.
	/// </summary>
	public int loadOnlyOnce;

	[HideInInspector]
	public bool adLoadedAtLeastOnce;

	void Awake()
	{
		Debug.Log("Native ad ready to load.");

        // With either status flag set the whole object is switched off, so Awake never starts a
        // load.
        if (ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (loadOnAwake)
            {
                Debug.Log("POZOVE OVDE");

                // Setting 2 before calling LoadAd matters, because LoadAd then sees 2 and
                // schedules no 15-second reload. A start value of 1 therefore yields exactly one
                // load.
                if (loadOnlyOnce == 1)
                {
                    loadOnlyOnce = 2;
                    LoadAd();
                }
                else
                if (loadOnlyOnce == 0)
                    LoadAd();
            }
        }
	}

	/// <summary>
	/// Images load asynchronously in coroutines, so this checks the ad on every GUI event and
	/// copies each sprite into the UI once it exists.
	/// </summary>
	private void OnGUI() 
	{

		if(hasCoverImage && nativeAd != null && nativeAd.CoverImage != null) 
			coverImage.sprite = nativeAd.CoverImage;

		if (nativeAd != null && nativeAd.IconImage != null) 
			iconImage.sprite = nativeAd.IconImage;

		if (nativeAd != null && nativeAd.AdChoicesImage != null) 
			adChoices.SetNativeAd (nativeAd);
	}

	void OnDestroy() 
	{
		if (nativeAd) 
			nativeAd.Dispose();
		
		
		Debug.Log("NativeAdTest was destroyed!");
	}

	public void LoadAd()
	{
        if (ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
            return;
        
		// Any earlier ad is disposed before its replacement is created, so only one NativeAd is
		// held at a time.
		if (this.nativeAd)
			this.nativeAd.Dispose();

		NativeAd nativeAd = new NativeAd(placementID);
		this.nativeAd = nativeAd;
		
		nativeAd.RegisterGameObjectForImpression(gameObject, new Button [] {
			callToActionButton
		});
		nativeAd.NativeAdDidLoad = delegate()
		{
			// If the panel was deactivated before the response arrived, the content is not applied
			// and the ad is not shown.
			if (this.gameObject.activeInHierarchy)
			{
				StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));
				StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));
				StartCoroutine(nativeAd.LoadAdChoicesImage(nativeAd.AdChoicesImageURL));
				this.title.text = nativeAd.Title;
				this.callToAction.text = nativeAd.CallToAction;

				if (!adLoadedAtLeastOnce)
				{
					adLoadedAtLeastOnce = true;
				}

				ShowNativeAd();
			}
		};

		nativeAd.NativeAdDidFailWithError = delegate(string error)
		{
			Debug.Log("Native ad failed to load with error: " + error);
			// Failure hides child 0 and, when dualAd is set, shows the fallback child instead.
			HideNativeAd();
		};

		nativeAd.NativeAdWillLogImpression = delegate()
		{
			Debug.Log("Native ad logged impression.");
		};

		nativeAd.NativeAdDidClick = delegate() 
		{
			Debug.Log("Native ad clicked.");
		};

		if(!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
		{
			nativeAd.LoadAd();

	        // Trace with 0: each call requests an ad and queues itself again 15 seconds later, a
	        // refresh loop that runs until CancelLoading. Trace with 1, when LoadAd is called
	        // directly: the value becomes 2 and one more LoadAd is queued, and that call queues
	        // nothing.
	        if (loadOnlyOnce == 1)
	        {
	            loadOnlyOnce = 2;
	            Invoke("LoadAd", 15);
	        }
	        else
	        if (loadOnlyOnce == 0)
	            Invoke("LoadAd", 15);
		}
		
	}

	public void CancelLoading()
	{
		// Only the queued reload is cancelled; the current NativeAd is not disposed, so a request
		// already sent can still complete and run its callbacks.
		CancelInvoke ("LoadAd");
	}

	public void ShowNativeAd()
	{
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            // Child 0 holds the native ad layout and child 1 the dual-ad fallback, and the two are
            // switched opposite each other.
            transform.GetChild (0).gameObject.SetActive (true);
            if (dualAd)
                transform.GetChild (1).gameObject.SetActive (false);
        }
	}

	public void HideNativeAd()
	{
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            if (dualAd) {
                // Clearing the icon keeps OnGUI from writing the ad's icon back over the default
                // sprite.
                if (nativeAd != null && nativeAd.IconImage != null)
                    nativeAd.IconImage = null;

                // The default sprite, title and button text are restored only in the always-reload
                // mode.
                if (loadOnlyOnce == 0)
                {
                    iconImage.sprite = dualAdDefaultSprite;
                    title.text = dualAdDefaultTitle;
                    callToAction.text = "Install";
                }
                transform.GetChild(1).gameObject.SetActive(true);
            }
            transform.GetChild(0).gameObject.SetActive (false);
        }
	}

	public void LoadAdWithDelay(float delay)
	{
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            StartCoroutine(LoadadWithDelayCoroutine(delay));
        }
	}

	private IEnumerator LoadadWithDelayCoroutine (float delay) 
 	{
    	yield return new WaitForSeconds(delay);

		if (loadOnlyOnce == 1)
		{
			loadOnlyOnce = 2;
			LoadAd ();
		}
		else
			if (loadOnlyOnce == 0)
				LoadAd ();
 	}

	public void GoToMarket()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	}

	#region Droids Visibility

	/// <summary>
	/// Called when renderer became visible by any camera.
	/// </summary>
	void OnBecameVisible()
	{
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            isVisible = true;

            Debug.Log("I POZOVE ISTO OVDE");

            // With 2 and an ad already loaded, the old content is shown again without a new
            // request. With 2 and nothing loaded, nothing happens.
            if (loadOnlyOnce == 1)
            {
                loadOnlyOnce = 2;
                LoadAd();
            }
            else if (loadOnlyOnce == 2 && adLoadedAtLeastOnce)
            {
                ShowNativeAd();
            }
            else if (loadOnlyOnce == 0)
                LoadAd();
        }
	}

	/// <summary>
	/// Called when renderer is no longer visible by any camera.
	/// </summary>
	void OnBecameInvisible()
	{
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            isVisible = false;
            CancelLoading();
            HideNativeAd();
        }
	}


	private void OnDisable()
	{
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            isVisible = false;
            CancelLoading();
            HideNativeAd();
        }
	}

	private void OnEnable()
	{
        // Enabling the object while ads are removed switches it straight back off.
        if (ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
		{
			RemoveAdCompletly ();
		}
	}

	public void RemoveAdCompletly()
	{
		CancelLoading ();

		transform.GetChild(0).gameObject.SetActive(false);

        if (dualAd)
        {
			transform.GetChild (1).gameObject.SetActive (false);
        }

		gameObject.SetActive (false);
	}

	/// <summary>
	/// Same steps as RemoveAdCompletly: cancel the queued reload, hide the children and deactivate
	/// this object.
	/// </summary>
	public void HideAdUnderPopUp()
	{
		CancelLoading ();

		transform.GetChild(0).gameObject.SetActive(false);

		if (dualAd)
		{
			transform.GetChild (1).gameObject.SetActive (false);
		}

		gameObject.SetActive (false);
	}
		
	#endregion
}
