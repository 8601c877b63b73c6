using UnityEngine;

public class StartInterstitialIntro : MonoBehaviour
{
	private static StartInterstitialIntro instance;
	public static StartInterstitialIntro Instance
	{
		get
		{
			if(instance == null)
				instance = FindObjectOfType(typeof(StartInterstitialIntro)) as StartInterstitialIntro;
			return instance;
		}
	}

	//
	// Seconds to wait for the start interstitial.
	//
	public float waitForInterstitial = 5f;

	void Awake()
	{
		ZenvirixCMS.Instance.StartInterstitialBeforeSplashFinished();
		Invoke("EndWait", waitForInterstitial);
	}

	//
	// The start interstitial loaded or failed: no need to wait.
	//
	public void SpeedUp()
	{
		CancelInvoke("EndWait");
		EndWait();
	}

	void EndWait()
	{
		if(ZenvirixCMS.Instance.adLoaded && !ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
			ZenvirixCMS.Instance.ShowStartInterstitial(ZenvirixCMS.START_INTERSTITIAL_ID);
		else
			EnableFakeLoadingAndLoadSplash();
	}

	//
	// The start interstitial closed, or none to show.
	//
	public void EnableFakeLoadingAndLoadSplash()
	{
		FakeLoading.showFakeLoading = true;
		Application.LoadLevel("Splash");
	}
}
