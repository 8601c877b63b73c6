// Stand-in for the Facebook Audience Network SDK (AudienceNetwork): a native ad answers from the fill that the
// example's `fill` command or a test sets ("title#call to action"); with none it fails with "No fill".
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public delegate void FBNativeAdDelegate();

	public delegate void FBNativeAdErrorDelegate(string error);

	public class NativeAd : UnityEngine.Object, IDisposable
	{
		public static string Fill;

		public string Title;
		public string CallToAction;
		public string IconImageURL;
		public string CoverImageURL;
		public string AdChoicesImageURL;
		public Sprite IconImage;
		public Sprite CoverImage;
		public Sprite AdChoicesImage;

		public FBNativeAdDelegate NativeAdDidLoad;
		public FBNativeAdErrorDelegate NativeAdDidFailWithError;
		public FBNativeAdDelegate NativeAdWillLogImpression;
		public FBNativeAdDelegate NativeAdDidClick;

		// Native ads made and not disposed yet: each holds the SDK's native resources until Dispose.
		public static int Undisposed;

		public NativeAd(string placementId) { name = placementId; Undisposed++; }

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons)
		{
			gameObject.AddComponent<NativeAdHandler>();
		}

		public void LoadAd()
		{
			if (string.IsNullOrEmpty(Fill))
			{
				NativeAdDidFailWithError?.Invoke("No fill");
				return;
			}
			string[] split = Fill.Split('#');
			Title = split[0];
			CallToAction = split.Length > 1 ? split[1] : "";
			IconImageURL = "https://ads.example/" + Title + "/icon.png";
			CoverImageURL = "https://ads.example/" + Title + "/cover.png";
			AdChoicesImageURL = "https://ads.example/adchoices.png";
			NativeAdDidLoad?.Invoke();
			NativeAdWillLogImpression?.Invoke();
		}

		public IEnumerator LoadIconImage(string url)
		{
			IconImage = new Sprite { name = url };
			yield break;
		}

		public IEnumerator LoadCoverImage(string url)
		{
			CoverImage = new Sprite { name = url };
			yield break;
		}

		public IEnumerator LoadAdChoicesImage(string url)
		{
			AdChoicesImage = new Sprite { name = url };
			yield break;
		}

		public void Dispose() { Undisposed--; }
	}

	// The ad's "AdChoices" mark: shows the ad's AdChoices image.
	public class AdChoices : MonoBehaviour
	{
		public void SetNativeAd(NativeAd nativeAd)
		{
			if (GetComponent<Image>() != null)
				GetComponent<Image>().sprite = nativeAd.AdChoicesImage;
		}

		public void ResetNativeAd()
		{
			if (GetComponent<Image>() != null)
				GetComponent<Image>().sprite = null;
		}
	}

	// Added to the object registered for impressions.
	public class NativeAdHandler : MonoBehaviour { }
}
