/*
 * Loads an Audience Network native ad only once the ad's rectangle lies inside a set of border
 * transforms, for ads placed in a scrolling view. Awake starts a check that repeats every 0.1
 * seconds. Along the enabled scroll axes it compares the border positions with the ad's two corner
 * transforms. Entering the area calls CheckAndLoadAd and leaving it calls RemoveAdCompletly, while
 * nativeAdLoaded stops repeat requests as long as the ad stays inside. Results are shown by
 * switching children 0, 1 and, with dualAd, 2.
 */
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

public class FacebookNativeAdMask : MonoBehaviour 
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

	[Header("DualAd variables:")]
    public bool dualAd;
    public string dualAdURL;

	[Header("AdChoices object:")]
	public AdChoices adChoices;

	[Header("Scroll type:")]
	public bool horizontal;
	public bool vertical;

	[Header("Visibility borders:")]
	public Transform leftBorder;
	public Transform rightBorder;
	public Transform topBorder;
	public Transform bottomBorder;

	[Header("NativeAd borders:")]
	public Transform nativeBottomRightBorder;
	public Transform nativeTopLeftBorder;

	/// <summary>
	/// True from the moment a load is requested until the ad leaves the border area or checking
	/// stops; it does not depend on whether the load succeeded.
	/// </summary>
	bool nativeAdLoaded;

	void Awake()
	{
		nativeAdLoaded = false;
        StartCheckingVisibility();
	}

	private void OnGUI() 
	{

		if(hasCoverImage && nativeAd != null && nativeAd.CoverImage != null) 
			coverImage.sprite = nativeAd.CoverImage;

		if (nativeAd != null && nativeAd.IconImage != null) 
			iconImage.sprite = nativeAd.IconImage;

		if (nativeAd != null && nativeAd.AdChoicesImage != null) 
			adChoices.SetNativeAd (nativeAd);
	}

	/// <summary>
	/// Run by InvokeRepeating; each call either tries to start a load or tests whether the ad has
	/// left the area, never both.
	/// </summary>
	private void CheckNativeAdVisibilityAndLoadAd()
	{
		if (horizontal)
		{
			if (vertical)
			{
				// The load test runs only while the flag is clear and child 0 is inactive;
				// otherwise the exit test runs.
				if (!nativeAdLoaded && !transform.GetChild (0).gameObject.activeInHierarchy)
				{
					if (rightBorder.position.x > nativeBottomRightBorder.position.x && leftBorder.position.x < nativeTopLeftBorder.position.x && topBorder.position.y > nativeTopLeftBorder.position.y && bottomBorder.position.y < nativeBottomRightBorder.position.y ||
						topBorder.position.y > nativeTopLeftBorder.position.y && bottomBorder.position.y < nativeBottomRightBorder.position.y && leftBorder.position.x < nativeTopLeftBorder.position.x && rightBorder.position.x > nativeBottomRightBorder.position.x)
					{
						nativeAdLoaded = true;
						CheckAndLoadAd ();
					}
				}
				else
				{
					// Leaving means any corner has crossed its border. A corner exactly on a
					// border passes neither this test nor the strict load test, so nothing
					// changes.
					if (rightBorder.position.x < nativeBottomRightBorder.position.x || (leftBorder.position.x > nativeTopLeftBorder.position.x || (topBorder.position.y < nativeTopLeftBorder.position.y || bottomBorder.position.y > nativeBottomRightBorder.position.y)))
					{
						nativeAdLoaded = false;
						RemoveAdCompletly ();
					}
				}
			}
			else
			{
				if (!nativeAdLoaded && !transform.GetChild (0).gameObject.activeInHierarchy)
				{

					// Example: borders at x = -5 and 5 with corners at x = -4 and 4 give 5 > 4 and
					// -5 < -4, so a load starts. Scrolling the right corner to x = 6 then makes 5
					// < 6 true at 410 and removes the ad.
					if (rightBorder.position.x > nativeBottomRightBorder.position.x)
					{
						if (leftBorder.position.x < nativeTopLeftBorder.position.x)
						{
							nativeAdLoaded = true;
							CheckAndLoadAd ();
						}
					}
				}
				else
				{
					if (rightBorder.position.x < nativeBottomRightBorder.position.x || leftBorder.position.x > nativeTopLeftBorder.position.x)
					{
						nativeAdLoaded = false;
						RemoveAdCompletly ();
					}
				}
			}
		}
		else if(vertical)
		{
			if (!nativeAdLoaded && !transform.GetChild (0).gameObject.activeInHierarchy)
			{

				if (topBorder.position.y > nativeTopLeftBorder.position.y)
				{
					if (bottomBorder.position.y < nativeBottomRightBorder.position.y)
					{
						nativeAdLoaded = true;
						CheckAndLoadAd ();
					}
				}
			}
			else
			{
				if (topBorder.position.y < nativeTopLeftBorder.position.y || bottomBorder.position.y > nativeBottomRightBorder.position.y)
				{
					nativeAdLoaded = false;
					RemoveAdCompletly ();
				}
			}
		}
	}
	
	public void CheckAndLoadAd()
	{
		// Only STATUS_REMOVEADS stops loading here; STATUS_SPECIAL is not checked.
		if (ZenvirixAndroidInApps.STATUS_REMOVEADS)
			return;
		
		if (GetComponent<NativeAdHandler>() != null)
			Destroy(GetComponent<NativeAdHandler>());

		// The old sprites, texts and AdChoices are cleared first, so the previous ad's content
		// does not show while the new request runs.
		if (coverImage != null)
			coverImage.sprite = null;
		if (iconImage != null)
			iconImage.sprite = null;
		title.text = string.Empty;
		callToAction.text = string.Empty;
		adChoices.ResetNativeAd();

		if (this.nativeAd)
			this.nativeAd.Dispose();

		NativeAd nativeAd = new NativeAd(placementID);
		this.nativeAd = nativeAd;

		nativeAd.RegisterGameObjectForImpression(gameObject, new Button [] {
			callToActionButton
		});
		nativeAd.NativeAdDidLoad = delegate()
		{
			// A response that arrives while the object is inactive is dropped, which leaves the
			// cleared UI empty.
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(this.nativeAd.LoadIconImage(this.nativeAd.IconImageURL));
				StartCoroutine(this.nativeAd.LoadCoverImage(this.nativeAd.CoverImageURL));
				StartCoroutine(this.nativeAd.LoadAdChoicesImage(this.nativeAd.AdChoicesImageURL));
				this.title.text = this.nativeAd.Title;
				this.callToAction.text = this.nativeAd.CallToAction;
				AdLoaded();
			}
		};

		nativeAd.NativeAdDidFailWithError = delegate(string error)
		{
			Debug.Log("Native ad failed to load with error: " + error);
			// A failed request hides the ad; only the dual-ad layout then shows child 1.
			ZenvirixAdLoaded();
		};

		nativeAd.NativeAdWillLogImpression = delegate()
		{
			Debug.Log("Native ad logged impression.");
		};

		nativeAd.NativeAdDidClick = delegate() 
		{
			Debug.Log("Native ad clicked.");
		};

		nativeAd.LoadAd ();
	}

	#region Droids Methods
	/// <summary>
	/// Child layout: 0 is the ad. With dualAd, 1 is shown on failure and 2 on removal; without it,
	/// 1 is shown only on removal.
	/// </summary>
	public void AdLoaded()
	{
		transform.GetChild (0).gameObject.SetActive (true);
		if (dualAd){
			transform.GetChild (1).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (1).gameObject.SetActive (false);
		}
	}

	public void ZenvirixAdLoaded()
	{
		transform.GetChild (0).gameObject.SetActive (false);
		if (dualAd){
            transform.GetChild (1).gameObject.SetActive (true);
			transform.GetChild (2).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (1).gameObject.SetActive (false);
		}
	}

	public void GoToMarket()
	{
		Application.OpenURL (dualAdURL);
	}

	public void RemoveAdCompletly()
	{
		transform.GetChild(0).gameObject.SetActive(false);

		if (dualAd){
			transform.GetChild (1).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (true);
		}
		else
		{
			transform.GetChild (1).gameObject.SetActive (true);
		}
	}
	#endregion


	public void StopCheckingVisibility()
	{
		CancelInvoke ("CheckNativeAdVisibilityAndLoadAd");
		// Resetting the flag lets the next start of checking request a fresh ad.
		nativeAdLoaded = false;
	}

	public void StartCheckingVisibility()
	{
		// Awake already starts this check. Each call here adds another repeating schedule, and
		// StopCheckingVisibility cancels all of them by name.
		InvokeRepeating ("CheckNativeAdVisibilityAndLoadAd", 0, 0.1f);
	}

	public void StartCheckingVisibilityAfterDelay(float delay)
	{
		InvokeRepeating ("CheckNativeAdVisibilityAndLoadAd", delay, 0.1f);
	}
}
