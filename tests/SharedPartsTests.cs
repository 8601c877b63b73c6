/*
 * Calls GlobalVariables directly on a new game to check lock configurations, video unlocks and
 * look reset, then checks how pop-ups and the shop deal with native ads and with the store's price
 * list.
 */
using UnityEngine;
using Xunit;

public class SharedPartsTests
{
	[Fact]
	public void LockConfigurationIsReadPerCategory()
	{
		new Play();

		GlobalVariables.Instance.LoadItemsLockConfiguration("Necklace");
		// Necklace lists three statuses, while an unknown category gives an empty array rather
		// than null.
		Assert.Equal(new[] { 0, 2, 1 }, GlobalVariables.Instance.itemsLockStatuses);

		GlobalVariables.Instance.LoadItemsLockConfiguration("Unknown");
		Assert.Empty(GlobalVariables.Instance.itemsLockStatuses);
	}

	[Fact]
	public void AnItemUnlockedByVideoIsListedOnce()
	{
		new Play();

		GlobalVariables.Instance.UnlockVideoItem("Hat", 1);
		// The same category and item unlocked twice is kept once, while the same item number in
		// another category is kept separately.
		GlobalVariables.Instance.UnlockVideoItem("Hat", 1);
		GlobalVariables.Instance.UnlockVideoItem("Bag", 1);

		Assert.Equal(2, GlobalVariables.Instance.listOfItemsUnlockedByVideo.Count);
	}

	[Fact]
	public void ResetClearsTheSavedLook()
	{
		new Play();
		GlobalVariables.Instance.hat = "Hat#TiaraHat#0#";
		GlobalVariables.Instance.earrring = "Earrings#Pearl#0";

		GlobalVariables.Instance.ResetGirlSettings();

		Assert.Equal("", GlobalVariables.Instance.hat + GlobalVariables.Instance.earrring);
	}

	[Fact]
	public void PopUpsHideTheNativeAdsAndClosingShowsThemAgain()
	{
		// The native ad is hidden while the leave dialog is open. Closing the dialog brings it
		// back, unless ads were removed in the meantime.
		Play play = new Play("fill Cute Pets#Install", "load DressUp", "send DressUpSalonController HomeButtonClick");
		Assert.Null(GameObject.Find("NativeAd"));

		play.Run("send Canvas ClosePopUpMenu LeaveSceneDialog");
		Assert.Null(GameObject.Find("LeaveSceneDialog"));
		Assert.Contains("Title \"Cute Pets\"", play.Show("NativeAd"));

		play.Run("send DressUpSalonController HomeButtonClick");
		ZenvirixAndroidInApps.STATUS_REMOVEADS = true;
		play.Run("send Canvas ClosePopUpMenu LeaveSceneDialog");
		Assert.Null(GameObject.Find("NativeAd"));
	}

	[Fact]
	public void TheShopShowsPricesAndOwnedInApps()
	{
		Play play = new Play();
		// The price list is made of '!'-separated entries of name#price#owned. An owned remove_ads
		// entry shows as Bought in the shop.
		play.Bought("remove_ads#$0.99#true!unlock_items#$1.99#false!special_offer#$2.99#false", "PriceForAllInApps");
		play.Run("load DressUp", "send DressUpSalonController OpenGroup 1", "send DressUpSalonController OnItemClick 2");

		string shop = play.Show("PopUpShop");
		Assert.Contains("Price \"$0.99\"\n    Bought [Bought]\n  UnlockAll", shop);
		Assert.Contains("Price \"$1.99\"\n  SpecialOffer", shop);
	}
}
