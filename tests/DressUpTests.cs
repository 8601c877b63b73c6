/*
 * Drives the DressUp scene through Play's text commands and checks what the girl wears, what the
 * item lists hold and what GlobalVariables keeps. Choose packs the two commands for opening a
 * category and clicking one of its items into one string, and DressUp loads the scene and then
 * runs each packed pick after splitting it on '|'. Each test starts from a new Play, which resets
 * the store and ad flags before the game starts. Results are read from Show's printed object tree
 * or from scene objects found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressUpTests
{
	/// <summary>
	/// Run treats each array element as one command, so callers split the result on '|' first. For
	/// example, Choose(0, 1) becomes OpenGroup 0 followed by OnItemClick 1.
	/// </summary>
	static string Choose(int group, int item)
	{
		return "send DressUpSalonController OpenGroup " + group + "|send DressUpSalonController OnItemClick " + item;
	}

	static Play DressUp(params string[] choices)
	{
		Play play = new Play("load DressUp");
		// Each pick gets its own Run call, so one pick's commands finish before the next pick
		// starts. With no choices, only the scene is loaded.
		foreach (string choice in choices)
			play.Run(choice.Split('|'));
		return play;
	}

	[Fact]
	public void GroupIconsShowEachCategorysFirstItem()
	{
		Play play = DressUp();
		// Group1 is the first page of category buttons. The hair button carries a FrontIcon
		// layered over its back icon.
		string page = play.Show("Group1");
		Assert.Contains("Icon [LongBack]\n    FrontIcon [LongFront]", page);
		Assert.Contains("Icon [TiaraHat]", page);
		Assert.Contains("Icon [LaceCorset]", page);

		// The icons of the second page are present only after Next has swapped the pages.
		play.Run("send DressUpSalonController OpenNextGroupContainer");
		Assert.Contains("Icon [BalletShoesLeft]", play.Show("Group2"));
	}

	[Fact]
	public void AGroupListsItsItemsWithLocksAndRowsForTheAd()
	{
		// The group is opened without a pick so that the list can be inspected before anything
		// changes it.
		Play play = DressUp("send DressUpSalonController OpenGroup 4");

		// This count covers every child of Content, the row kept for the ad included.
		Assert.Equal(19, Play.Items().childCount);
		// The lock icon's sprite tells which kind of unlock a button needs: child 3 needs a video
		// and child 4 needs a purchase.
		Assert.Equal("WatchVideo", Play.Items().GetChild(3).Find("Lock").GetComponent<Image>().sprite.name);
		Assert.Equal("BuyInApp", Play.Items().GetChild(4).Find("Lock").GetComponent<Image>().sprite.name);
		// Child 9 has its Image turned off and is the layout's secondRowObject, so it is the empty
		// slot held for the in-list ad.
		Assert.False(Play.Items().GetChild(9).GetComponent<Image>().enabled);
		Assert.Same(Play.Items().GetChild(9).gameObject, Play.Get<ItemSelectScrollCustomLayout>("Content").secondRowObject);

		// One frame lets the layout settle before the starting position is read.
		play.Run("frame");
		float top = Play.Items().localPosition.y;
		play.Run("send DressUpSalonController CloseItemHolder", "send DressUpSalonController OpenGroup 0");
		// The reopened list sits 105 units lower for each of its own children. With n children,
		// its y is top minus n times 105.
		Assert.Equal(top - Play.Items().childCount * 105, Play.Items().localPosition.y);
		Assert.Equal(0, Play.Items().GetChild(0).GetComponent<ItemController>().index);
		// Hair buttons also hold a second icon for the back layer, and child 2 shows it.
		Assert.Equal("CurlyBack", Play.Items().GetChild(2).GetComponent<ItemController>().secondaryContentIcon.sprite.name);
	}

	[Fact]
	public void ChoicesDressTheGirlAndAreSaved()
	{
		// The picks cover hair, hat, socks and dress. Each pick closes the list, which is why
		// ItemsList is gone afterwards.
		Play play = DressUp(Choose(0, 1), Choose(1, 0), Choose(5, 0), Choose(4, 0));
		string girl = play.Show("PrincessFinalDressUp");
		Assert.Contains("BackHair [CurlyBack]", girl);
		Assert.Contains("FrontHair [CurlyFront]", girl);
		Assert.Contains("Hat [TiaraHat]", girl);
		Assert.Contains("SockLeft [WhiteSocksLeft]\n  SockRight [WhiteSocksRight]", girl);
		Assert.Contains("Dress [PinkDress]", girl);
		// Saved values take the form Category#Item#n#, and hair is saved as two separate entries,
		// one for the front and one for the back.
		Assert.Equal("Hair#CurlyFront#0#", GlobalVariables.Instance.frontHair);
		Assert.Equal("Hair#CurlyBack#0#", GlobalVariables.Instance.backHair);
		Assert.Null(GameObject.Find("ItemsList"));

		// Choosing skirt item 0 puts on a skirt and a corset, takes the dress off and clears the
		// saved dress to an empty string.
		play.Run(Choose(2, 0).Split('|'));
		girl = play.Show("PrincessFinalDressUp");
		Assert.Contains("Skirt [TutuSkirt]\n  Corset [LaceCorset]\n  Dress [Empty]", girl);
		Assert.Equal("", GlobalVariables.Instance.dress);
		Assert.Equal("Skirt#TutuSkirt#0#", GlobalVariables.Instance.skirt);

		// A second dress followed by a corset pick still ends with the skirt and corset on and no
		// dress.
		play.Run(Choose(4, 1).Split('|'));
		play.Run(Choose(3, 0).Split('|'));
		Assert.Contains("Skirt [TutuSkirt]\n  Corset [LaceCorset]\n  Dress [Empty]", play.Show("PrincessFinalDressUp"));

		// Item -1 removes the whole category: both socks become empty and the saved sock is
		// cleared.
		play.Run(Choose(5, -1).Split('|'));
		Assert.Contains("SockLeft [Empty]\n  SockRight [Empty]", play.Show("PrincessFinalDressUp"));
		Assert.Equal("", GlobalVariables.Instance.sock);
	}

	[Fact]
	public void LockedItemsUnlockByVideoOrPurchase()
	{
		Play play = DressUp("send DressUpSalonController OpenGroup 1");
		// The first click on video-locked hat item 1 only asks Android whether reward video 6 is
		// ready.
		Assert.Contains("Android: IsVideoRewardAvailable(6)", play.Run("send DressUpSalonController OnItemClick 1"));
		// The reward callback for 6 unlocks the item, and the repeated click then puts the crown
		// on.
		play.Run("send ZenvirixCMS VideoRewardStatus Reward#6", "send DressUpSalonController OnItemClick 1");
		Assert.Contains("Hat [CrownHat]", play.Show("PrincessFinalDressUp"));

		// Hat item 2 is locked behind a purchase, so clicking it opens the shop. After the
		// unlock_items answer, its button, child 3 of the list, loses its lock.
		play.Run(Choose(1, 2).Split('|'));
		Assert.StartsWith("PopUpShop", play.Show("PopUpShop"));
		play.Bought("unlock_items#0");
		Assert.False(Play.Locked(3));
		// Once the shop is closed, the same click puts the sun hat on.
		play.Run("send Canvas ClosePopUpMenu PopUpShop", "send DressUpSalonController OnItemClick 2");
		Assert.Contains("Hat [SunHat]", play.Show("PrincessFinalDressUp"));
	}

	[Fact]
	public void ResetGoesBackToTheLookTheSalonStartedWith()
	{
		Play play = new Play();
		// The dress is saved after the game starts but before the scene loads, so the salon opens
		// already wearing it.
		GlobalVariables.Instance.dress = "Dress#BlueDress#0#";
		play.Run("load DressUp");
		play.Run(Choose(1, 0).Split('|'));
		play.Run(Choose(0, 1).Split('|'));
		// Reset is sent from the second page. It keeps the look the salon opened with, drops the
		// later hat and hair picks, and returns to page one.
		play.Run("send DressUpSalonController OpenNextGroupContainer", "send DressUpSalonController Reset");

		string girl = play.Show("PrincessFinalDressUp");
		Assert.Contains("Dress [BlueDress]", girl);
		Assert.Contains("Hat [Empty]", girl);
		Assert.Contains("FrontHair [Empty]", girl);
		Assert.StartsWith("Group1", play.Show("Group1"));

		// Home asks before going to the main menu, and Previous on page one asks before going back
		// to the previous salon.
		play.Run("send DressUpSalonController HomeButtonClick");
		Assert.Contains("go back to main menu?", play.Show("LeaveSceneDialog"));
		play.Run("send Canvas ClosePopUpMenu LeaveSceneDialog", "send DressUpSalonController OpenPreviousGroupContainer");
		Assert.Contains("go back the the previous salon?", play.Show("GoToPreviousSceneDialog"));
	}

	[Fact]
	public void TheFinalScreenShowsEverythingChosen()
	{
		// Earrings (group 8) and a necklace (group 9) are picked in the face paint salon first, so
		// the final screen also shows choices made in an earlier scene.
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 8", "send FacePaintSalon OnItemClick 0",
			"send FacePaintSalon OpenGroup 9", "send FacePaintSalon OnItemClick 0", "load DressUp");
		play.Run(Choose(3, 0).Split('|'));
		play.Run("send DressUpSalonController OpenNextGroupContainer");
		play.Run(Choose(7, 0).Split('|'));

		// Next on the last page shows an interstitial and loads FinalScreen. The painted count of
		// 0 reflects that no face was brushed on the way.
		Assert.Contains("Android: ShowInterstitial(2)", play.Run("send DressUpSalonController OpenNextGroupContainer"));
		Assert.Equal("FinalScreen", Application.loadedLevelName);
		string girl = play.Show("PrincessFinalDressUp");
		Assert.Contains("FaceMask painted: 0", girl);
		Assert.Contains("Skirt [TutuSkirt]", girl);
		Assert.Contains("Necklace [Pearls]\n  Bracelet [GoldBracelet]", girl);
		Assert.Contains("EarringLeft [Pearl]\n  EarringRight [Pearl]", girl);
	}
}
