/*
 * Checks the start-up path and the messages the Android side sends into the game: CMS callbacks,
 * store callbacks and native ads. Android calls made by the game print as lines beginning
 * "Android:", so tests assert on the output of Run, and scene changes are read from
 * Application.loadedLevelName. Native ad content comes from the fill command, and purchases come
 * through Bought, because purchase messages sent with send grant nothing.
 */
using System.Reflection;
using AudienceNetwork;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void AndroidCallbacksReachTheGameAndItCallsAndroidBack()
	{
		Play play = new Play();
		// A buy sent before OnInAppLoad is refused and shows a shop-unavailable message, while the
		// same buy sent after it reaches Android exactly once. Since no purchase answer follows,
		// remove-ads stays off.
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
		Assert.Contains("Title \"Shop not available\"", printed);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "Android: BuyInApp\\(remove_ads\\)"));
		Assert.Contains("CMS je inicijalizovan", printed);
		// Once the CMS is ready and a frame passes, the intro object shows up in the printed
		// scene.
		Assert.Contains("\nStartInterstitialIntro", printed);
		Assert.False(ZenvirixAndroidInApps.STATUS_REMOVEADS);
	}

	[Fact]
	public void AScriptThatThrowsIsLoggedAndTheGameGoesOn()
	{
		Play play = new Play("load Splash");

		// The handler throws while in Splash, the exception is logged, and the next message is
		// still handled.
		string printed = play.Run("send ZenvirixCMS HandleOnAdLoaded 4", "send ZenvirixCMS OnCMSReady true");

		Assert.Contains("NullReferenceException", printed);
		Assert.Contains("CMS je inicijalizovan", printed);
	}

	[Fact]
	public void TheStartInterstitialShowsAndItsCloseLoadsSplashUnderTheFakeLoading()
	{
		Play play = new Play();
		// The game tells Android at start that it is waiting for the start interstitial, and
		// pausing at this point does not report CMS loading.
		Assert.Contains("Android: StartInterstitialBeforeSplashFinished()", play.Output);
		Assert.DoesNotContain("CMSLoadingStarted", play.Run("pause"));

		// Ad 4 matches the START_INTERSTITIAL_ID that Play sets, so one frame later it is shown
		// from the intro scene. Closing it loads Splash.
		Assert.Contains("Android: ShowStartInterstitial(4)", play.Run("send ZenvirixCMS HandleOnAdLoaded 4", "frame 1"));
		Assert.Equal("StartInterstitialIntro", Application.loadedLevelName);
		play.Run("send ZenvirixCMS HandleOnAdClosed x");
		Assert.Equal("Splash", Application.loadedLevelName);

		// In Splash, pausing reports CMS loading and the fake loading cover is shown. The cover
		// hides after 8 units: it is still up at 7.9 and gone at 8.1.
		Assert.Contains("Android: CMSLoadingStarted()", play.Run("pause"));
		Assert.Contains("Cover", play.Show("FakeLoading"));
		Assert.DoesNotContain("CMSLoadingHidden", play.Run("frame 7.9"));
		Assert.Contains("Android: CMSLoadingHidden()", play.Run("frame 0.2"));
		Assert.Equal("FakeLoading\n", play.Show("FakeLoading"));

		play.Run("pause");
		// The hide callback hides a newly reported loading cover at once.
		Assert.Contains("Android: CMSLoadingHidden()", play.Run("send ZenvirixCMS HideFakeLoadingCallback x"));
		Assert.Equal("FakeLoading\n", play.Show("FakeLoading"));
	}

	[Fact]
	public void WithoutAStartInterstitialTheIntroGoesStraightToSplash()
	{
		// A failed start ad skips the wait and loads Splash straight away.
		Play play = new Play("send ZenvirixCMS HandleOnAdFailedToLoad x");
		Assert.Equal("Splash", Application.loadedLevelName);

		// With no answer at all, the intro waits: it is still showing at 4.9 and has switched to
		// Splash, with fake loading turned on, at 5.1.
		play = new Play("frame 4.9");
		Assert.Equal("StartInterstitialIntro", Application.loadedLevelName);
		play.Run("frame 0.2");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.True(FakeLoading.showFakeLoading);

		play = new Play();
		// With ads removed, a loaded start ad is not shown and Splash loads.
		ZenvirixAndroidInApps.STATUS_REMOVEADS = true;
		Assert.DoesNotContain("ShowStartInterstitial", play.Run("send ZenvirixCMS HandleOnAdLoaded 4"));
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void CmsMessagesLogOrCallAndroidAsTheCodeSays()
	{
		// Each CMS message either logs or calls Android. Malformed input produces logged error
		// lines, and one of these messages ends in a logged IndexOutOfRangeException. Option ID 10
		// is accepted while 11 is rejected.
		string printed = new Play().Run(
			"send ZenvirixCMS OnBannerShown x",
			"send ZenvirixCMS OnBannerAvailability Unavailable#1",
			"send ZenvirixCMS BannerStatus Ready",
			"send ZenvirixCMS InterstitialStatus NotReady#5",
			"send ZenvirixCMS StickeeStatus Ready#7",
			"send ZenvirixCMS ReturnedValueFromServer 42#10#83",
			"send ZenvirixCMS CurrentTime 2026-12-10",
			"send ZenvirixCMS VideoRewardStatus Started#6",
			"send ZenvirixCMS BannerStatus Nonsense",
			"send ZenvirixCMS ReturnedValueFromServer 42#11#83",
			"send ZenvirixCMS OnBannerAvailability Available");

		Assert.Contains("Android: HideBanner()", printed);
		Assert.Contains("BANNER READY", printed);
		Assert.True(ZenvirixCMS.Instance.exitIntertitialShown);
		Assert.Contains("Android: ShowStickeeAds(7)", printed);
		Assert.Contains("Procitana vrednost sa servera je: 42", printed);
		Assert.Contains("Trenutno vreme na serveru je: 2026-12-10", printed);
		Assert.Contains("VIDEO AD STARTED", printed);
		Assert.Contains("GRESKA. Lose prosledjena poruka f-ji BannerStatus", printed);
		Assert.Contains("GRESKA. Lose prosledjena option_ID", printed);
		Assert.Contains("IndexOutOfRangeException", printed);
	}

	[Fact]
	public void TheExampleGivesNothingThatOnlyAPurchaseGives()
	{
		Play play = new Play("fill Cute Pets#Install", "load FacePaintSalon", "send FacePaintSalon OpenGroup 9", "frame 0.2");
		// Each purchase-granting message sent as a plain command prints a refusal and changes
		// nothing.
		foreach (string send in new[] { "ZenvirixAndroidInApps InAppBought remove_ads#0", "FacePaintSalon OnUnlockItemsBought", "ZenvirixCMS RemoveAds",
			"Canvas RemoveNativeAds", "ZenvirixAndroidInApps PriceForAllInApps remove_ads#$0.99#true!unlock_items#$1.99#true!special_offer#$2.99#true" })
			Assert.Contains("The store stand-in answers no purchase.", play.Run("send " + send));

		Assert.False(ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL);
		Assert.True(Play.Locked(2));
		Assert.Contains("AdContent", play.Show("ListNativeAd"));
		// A price list in which nothing is owned still updates the prices.
		play.Run("send ZenvirixAndroidInApps PriceForAllInApps remove_ads#$0.99#false!unlock_items#$1.99#false!special_offer#$2.99#false");
		Assert.Equal("$0.99", ZenvirixAndroidInApps.PRICE_REMOVEADS);
	}

	[Fact]
	public void BoughtInAppsAreSavedAndTakeTheAdsAway()
	{
		Play play = new Play();
		// An owned unlock_items entry turns on unlock-all but leaves the ads in place.
		play.Bought("remove_ads#$0.99#false!unlock_items#$1.99#true!special_offer#$2.99#false", "PriceForAllInApps");
		play.Run("fill Cute Pets#Install", "load FacePaintSalon", "send FacePaintSalon OpenGroup 0", "frame 0.2");
		Assert.Equal("$0.99", ZenvirixAndroidInApps.PRICE_REMOVEADS);
		Assert.True(ZenvirixAndroidInApps.STATUS_UNLOCKALL);
		Assert.Contains("AdContent", play.Show("ListNativeAd"));

		// A remove_ads purchase tells Android to remove ads and hide the banner, removes both
		// native ads, and keeps new ones from loading later, even after a scene change.
		string printed = play.Bought("remove_ads#0");
		Assert.Contains("Android: RemoveAds()", printed);
		Assert.Contains("Android: HideBanner()", printed);
		Assert.Null(GameObject.Find("NativeAd"));
		Assert.Null(GameObject.Find("ListNativeAd"));
		Assert.DoesNotContain("Native ad", play.Run("frame 16", "send FacePaintSalon CloseItemHolder", "send FacePaintSalon OpenGroup 1", "frame 1", "load FinalScreen"));

		// The status is cleared by hand, and loading the intro sets it again from what was stored.
		ZenvirixAndroidInApps.STATUS_REMOVEADS = false;
		play.Run("load StartInterstitialIntro");
		Assert.True(ZenvirixAndroidInApps.STATUS_REMOVEADS);
	}

	[Fact]
	public void NativeAdsShowTheFillReloadAndFallBack()
	{
		Play play = new Play("fill Cute Pets#Install", "load FacePaintSalon");
		int undisposed = NativeAd.Undisposed;
		Assert.Contains("AdContent", play.Show("NativeAd"));
		Assert.Contains("Title \"Cute Pets\"", play.Show("NativeAd"));
		Assert.Contains("CallToAction \"Install\"", play.Show("NativeAd"));

		// The ad reloads after 15 units: the old fill still shows at 14.5 and the new one at 15.5.
		// The count of undisposed ads is unchanged, so the old ad was disposed.
		play.Run("fill Magic Pony#Play", "frame 14.5");
		Assert.Contains("Title \"Cute Pets\"", play.Show("NativeAd"));
		play.Run("frame 1");
		Assert.Contains("Title \"Magic Pony\"", play.Show("NativeAd"));
		Assert.Equal(undisposed, NativeAd.Undisposed);
		// The private nativeAd field is read through reflection to check the placement name used
		// for the request.
		FieldInfo nativeAd = typeof(FacebookNativeAd).GetField("nativeAd", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal("SALON_NATIVE_AD", ((NativeAd)nativeAd.GetValue(Play.Get<FacebookNativeAd>("NativeAd"))).name);

		// With no fill, a fallback ad for the game itself is shown, and its GoToMarket opens the
		// game's store page.
		play.Run("fill none", "frame 15");
		string ad = play.Show("NativeAd");
		Assert.Contains("DualAd [DualAd]", ad);
		Assert.Contains("Title \"Princess Makeover: more games\"\n  Icon [DualAdIcon]\n  CallToAction \"Install\"", ad);
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.game", play.Run("send NativeAd GoToMarket"));
	}

	[Fact]
	public void TheListAdLoadsInsideTheListAndGoesWhenScrolledOut()
	{
		Play play = new Play("fill Cute Pets#Install", "load DressUp", "send DressUpSalonController OpenGroup 4", "frame 0.2");
		Assert.Contains("AdContent", play.Show("ListNativeAd"));

		// Scrolling the ad row out of view replaces its content with a placeholder, and scrolling
		// it back loads the ad again.
		play.Run("mouse down 0 -2", "mouse move 0 3", "mouse up 0 3", "frame 0.2");
		Assert.DoesNotContain("AdContent", play.Show("ListNativeAd"));
		Assert.Contains("Placeholder [AdPlaceholder]", play.Show("ListNativeAd"));

		play.Run("mouse down 0 3", "mouse move 0 -2", "mouse up 0 -2", "frame 0.2");
		Assert.Contains("AdContent", play.Show("ListNativeAd"));
	}

	[Fact]
	public void TheFinalScreenAdLoadsWhenVisible()
	{
		// The final screen's ad sits inside a scroll and loads once it is visible.
		Play play = new Play("fill Cute Pets#Install", "load FinalScreen");

		Assert.Contains("Title \"Cute Pets\"", play.Show("NativeAdScroll"));
	}
}
