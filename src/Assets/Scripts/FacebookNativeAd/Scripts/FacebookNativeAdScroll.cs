/*
 * Shows an Audience Network native ad on an object whose SpriteRenderer visibility drives loading.
 * Becoming visible calls CheckAndLoadAd, which clears the old UI content, disposes the previous
 * NativeAd and requests a new one. Becoming invisible hides the ad and shows the placeholder
 * child. Success and failure switch children 0, 1 and, with dualAd, 2, in the same layout as the
 * mask-based variant.
 */
using System.Collections;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (SpriteRenderer))]
public class FacebookNativeAdScroll : MonoBehaviour 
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
	/// Nothing guards against repeated calls, so every call discards the current ad and sends a new
	/// request.
	/// </summary>
	public void CheckAndLoadAd()
	{
		if (ZenvirixAndroidInApps.STATUS_REMOVEADS)
			return;
		
		if (GetComponent<NativeAdHandler>() != null)
			Destroy(GetComponent<NativeAdHandler>());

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
			// Content is applied only while the object is active in the hierarchy; otherwise the
			// cleared UI stays empty.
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
			// On failure child 0 is hidden, and only the dual-ad layout shows child 1.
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

	void OnBecameVisible()
	{
		CheckAndLoadAd ();
	}

	/// <summary>
	/// The current NativeAd is kept; the next OnBecameVisible disposes and replaces it.
	/// </summary>
	void OnBecameInvisible()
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

	public void LoadAdIfVisible()
	{
		// Visibility is read at call time, so nothing loads when the renderer is off screen.
		if (GetComponent<SpriteRenderer> ().isVisible)
			CheckAndLoadAd ();
	}

	public void LoadAdIfVisibleWithDelay(float delay)
	{
		StartCoroutine(LoadadWithDelayCoroutine(delay));
	}


	private IEnumerator LoadadWithDelayCoroutine (float delay) 
	{
		// The renderer is checked again after the wait, so an object that left the screen during
		// the delay does not load.
		yield        return new WaitForSeconds(delay);

		LoadAdIfVisible();
	}
	#endregion
}
