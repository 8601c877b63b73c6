using Xunit;

public class StartTests
{
	[Fact]
	public void AndroidCallbacksReachTheGameAndItCallsAndroidBack()
	{
		Play play = new Play();
		string printed = play.Run(
			"send ZenvirixCMS OnBannerAvailability Available#1",
			"send ZenvirixCMS VideoRewardStatus Ready#6",
			"send ZenvirixAndroidInApps BuyInApp remove_ads",
			"send ZenvirixAndroidInApps OnInAppLoad 1#0",
			"send ZenvirixAndroidInApps BuyInApp remove_ads",
			"send ZenvirixCMS OnCMSReady true",
			"frame 1",
			"show");

		Assert.Contains("Android: ShowBanner(1)", printed);
		Assert.Contains("Android: ShowVideoReward(6)", printed);
		Assert.Contains("Can't buy in-app! remove_ads", printed);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "Android: BuyInApp\\(remove_ads\\)"));
		Assert.Contains("CMS je inicijalizovan", printed);
		Assert.Contains("\nStartInterstitialIntro", printed);
		Assert.False(ZenvirixAndroidInApps.STATUS_REMOVEADS);
	}

	[Fact]
	public void AScriptThatThrowsIsLoggedAndTheGameGoesOn()
	{
		Play play = new Play("load Splash");

		string printed = play.Run("send ZenvirixCMS HandleOnAdLoaded 4", "send ZenvirixCMS OnCMSReady true");

		Assert.Contains("NullReferenceException", printed);
		Assert.Contains("CMS je inicijalizovan", printed);
	}
}
