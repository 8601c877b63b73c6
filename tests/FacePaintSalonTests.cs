/*
 * Drives the FacePaintSalon scene: paging through category groups, opening item lists, brushing
 * the chosen mask onto the face, and picking earrings and a necklace. Face returns the paint
 * component on FaceMask, whose paintedPixels count and pixels buffer show what the brush changed.
 * Locks are read from the list buttons' lock icons, and video and purchase unlocks are driven by
 * sending the callback messages the game handles. The last test follows Next out of the salon to
 * check that the painted face reaches DressUp.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacePaintSalonTests
{
	static AdvancedMobilePaint.AdvancedMobilePaint Face() { return Play.Get<AdvancedMobilePaint.AdvancedMobilePaint>("FaceMask"); }

	// Chooses the face mask and brushes the middle of the face.
	const string Brush = "mouse down 2.5 -2.5|mouse move 0 3|mouse up 0 3";

	[Fact]
	public void PagesShowEachGroupsFirstItem()
	{
		Play play = new Play("load FacePaintSalon");
		Assert.Contains("Icon [BlueButterfly]", play.Show("Group1"));

		// Each Next replaces the visible page, so Group1 no longer exists once page three is
		// shown.
		play.Run("send FacePaintSalon OpenNextGroupContainer");
		Assert.Contains("Icon [Rainbow]", play.Show("Group2"));
		play.Run("send FacePaintSalon OpenNextGroupContainer");
		Assert.Contains("Icon [Pearl]", play.Show("Group3"));
		Assert.Null(GameObject.Find("Group1"));

		// Of the three Previous steps, two return to page one and the third, sent on page one,
		// asks whether to leave for the previous salon.
		play.Run("send FacePaintSalon OpenPreviousGroupContainer", "send FacePaintSalon OpenPreviousGroupContainer", "send FacePaintSalon OpenPreviousGroupContainer");
		Assert.Contains("go back the the previous salon?", play.Show("GoToPreviousSalonDialog"));
		play.Run("send FacePaintSalon HomeButtonClick");
		Assert.Contains("go back to main menu?", play.Show("LeaveSceneDialog"));
	}

	[Fact]
	public void AGroupListsItsItemsWithLocksAndRowsForTheAd()
	{
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 0");

		// Child 0 is the button with index -1, which removes the mask. The item buttons and the ad
		// row follow it, so child positions and item indexes differ, as child 12 holding item 5
		// shows.
		Assert.Equal(14, Play.Items().childCount);
		Assert.Equal(-1, Play.Items().GetChild(0).GetComponent<ItemController>().index);
		Assert.False(Play.Locked(1));
		Assert.Equal("WatchVideo", Play.Items().GetChild(3).Find("Lock").GetComponent<Image>().sprite.name);
		Assert.Equal("BuyInApp", Play.Items().GetChild(4).Find("Lock").GetComponent<Image>().sprite.name);
		// Child 6 is the empty slot held for the ad. In this list it is the layout's
		// firstRowObject.
		Assert.False(Play.Items().GetChild(6).GetComponent<Image>().enabled);
		Assert.Same(Play.Items().GetChild(6).gameObject, Play.Get<ItemSelectScrollCustomLayout>("Content").firstRowObject);
		Assert.Equal(5, Play.Items().GetChild(12).GetComponent<ItemController>().index);

		GameObject first = Play.Items().GetChild(1).gameObject;
		play.Run("send FacePaintSalon CloseItemHolder", "send FacePaintSalon OpenGroup 0");
		// Reopening the same group keeps the existing button objects instead of building new ones.
		Assert.Same(first, Play.Items().GetChild(1).gameObject);
		play.Run("frame");
		float top = Play.Items().localPosition.y;
		play.Run("send FacePaintSalon CloseItemHolder", "send FacePaintSalon OpenGroup 9");
		// This is the same rule as in DressUp: the reopened list sits 105 units lower for each of
		// its children.
		Assert.Equal(top - Play.Items().childCount * 105, Play.Items().localPosition.y);

		play = new Play("load FacePaintSalon");
		// With ads removed before the list opens, the same group has 8 children instead of 14.
		ZenvirixAndroidInApps.STATUS_REMOVEADS = true;
		play.Run("send FacePaintSalon OpenGroup 0");
		Assert.Equal(8, Play.Items().childCount);
	}

	[Fact]
	public void BrushingPaintsTheChosenMaskOnTheFace()
	{
		// Clicking mask item 1 opens the brush holder and shows the mask tutorial. The first
		// stroke removes the tutorial.
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 0", "send FacePaintSalon OnItemClick 1");
		Assert.StartsWith("BrushHolder", play.Show("BrushHolder"));
		Assert.Contains("<MaskApplyTutorial>", play.Show("TutorialHolder"));

		play.Run(Brush.Split('|'));
		Assert.Null(GameObject.Find("TutorialHolder"));
		int painted = Face().paintedPixels;
		Assert.True(painted > 0);
		// A copy is kept so that the check after the next stroke compares against these bytes.
		byte[] pink = (byte[])Face().pixels.Clone();

		play.Run("send FacePaintSalon OpenGroup 0", "send FacePaintSalon OnItemClick 0");
		play.Run(Brush.Split('|'));
		Assert.Equal(painted, Face().paintedPixels);
		// Brushing item 0 over the same area changes the colours but not the number of painted
		// pixels.
		Assert.NotEqual(pink, Face().pixels);

		// Item -1 clears the face to zero painted pixels and removes the brush holder.
		play.Run("send FacePaintSalon OpenGroup 0", "send FacePaintSalon OnItemClick -1");
		Assert.Equal(0, Face().paintedPixels);
		Assert.Null(GameObject.Find("BrushHolder"));
	}

	[Fact]
	public void EarringsAndNecklaceGoOnTheGirlAndAreSaved()
	{
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 8", "send FacePaintSalon OnItemClick 0",
			"send FacePaintSalon OpenGroup 9", "send FacePaintSalon OnItemClick 0");

		string girl = play.Show("Girl");
		Assert.Contains("EarringLeft [Pearl]\n  EarringRight [Pearl]\n  Necklace [Pearls]", girl);
		// Both are saved as Category#Item#n, without the trailing '#' that the DressUp values
		// carry.
		Assert.Equal("Earrings#Pearl#0", GlobalVariables.Instance.earrring);
		Assert.Equal("Necklace#Pearls#0", GlobalVariables.Instance.necklace);
		Assert.Null(GameObject.Find("ItemsList"));
	}

	[Fact]
	public void AVideoLockedItemUnlocksAfterTheVideo()
	{
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 9");
		// Necklace item 2 needs a video. The click only asks Android about reward video 6, and its
		// button, child 3, stays locked.
		Assert.Contains("Android: IsVideoRewardAvailable(6)", play.Run("send FacePaintSalon OnItemClick 2"));
		Assert.True(Play.Locked(3));

		// The reward callback for 6 unlocks the item at once, and the unlock lasts through
		// switching groups.
		play.Run("send ZenvirixCMS VideoRewardStatus Reward#6");
		Assert.False(Play.Locked(3));
		play.Run("send FacePaintSalon OnItemClick 2");
		Assert.Contains("Necklace [Gold]", play.Show("Necklace"));
		play.Run("send FacePaintSalon OpenGroup 8", "send FacePaintSalon OpenGroup 9");
		Assert.False(Play.Locked(3));

		// A NotReady answer for video 6 shows a message saying the video is not available.
		play.Run("send FacePaintSalon OpenGroup 8", "send FacePaintSalon OnItemClick 1", "send ZenvirixCMS VideoRewardStatus NotReady#6");
		Assert.Contains("Title \"Video not available\"", play.Show("PopUpMessage"));
	}

	[Fact]
	public void AnInAppLockedItemOpensTheShopUntilItemsAreBought()
	{
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 9", "send FacePaintSalon OnItemClick 1");
		Assert.StartsWith("PopUpShop", play.Show("PopUpShop"));
		// OnInAppLoad has to come first; StartTests shows that buying before it is refused. Even
		// then, BuyUnlockAll only calls Android, and child 2 stays locked until the purchase
		// answer arrives.
		Assert.Contains("Android: BuyInApp(unlock_items)", play.Run("send ZenvirixAndroidInApps OnInAppLoad 1#0", "send PopUpShop BuyUnlockAll"));
		Assert.True(Play.Locked(2));

		// The unlock_items answer unlocks every locked button here (children 2 and 3) and marks
		// that shop entry as Bought at the price Play sets.
		Assert.Contains("DECORATE SHOP!", play.Bought("unlock_items#0"));
		Assert.False(Play.Locked(2));
		Assert.False(Play.Locked(3));
		Assert.Contains("Price \"$ 2.99\"\n    Bought [Bought]", play.Show("PopUpShop"));

		play.Run("send Canvas ClosePopUpMenu PopUpShop", "send FacePaintSalon OnItemClick 1");
		Assert.Contains("Necklace [Ruby]", play.Show("Necklace"));
	}

	[Fact]
	public void RestartClearsTheLookAndTheEyesBlink()
	{
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 8", "send FacePaintSalon OnItemClick 0",
			"send FacePaintSalon OpenGroup 0", "send FacePaintSalon OnItemClick 1");
		play.Run(Brush.Split('|'));
		// Restart is sent from page two, after earrings and a painted mask were applied.
		play.Run("send FacePaintSalon OpenNextGroupContainer", "send FacePaintSalon Restart");

		Assert.Equal(0, Face().paintedPixels);
		Assert.Contains("EarringLeft [Empty]", play.Show("Girl"));
		Assert.Equal("", GlobalVariables.Instance.earrring);
		Assert.StartsWith("Group1", play.Show("Group1"));
		Assert.Null(GameObject.Find("Group2"));

		// Two frame units after Restart the eyes are shut, so blinking runs again.
		play.Run("frame 2");
		Assert.Contains("EyeClosedLeft [EyeClosed]", play.Show("Girl"));
	}

	[Fact]
	public void NextOnTheLastPageSavesTheFaceAndGoesToDressUp()
	{
		Play play = new Play("load FacePaintSalon", "send FacePaintSalon OpenGroup 0", "send FacePaintSalon OnItemClick 1");
		play.Run(Brush.Split('|'));
		// Two Next steps reach the last page, and the third one leaves the salon.
		play.Run("send FacePaintSalon OpenNextGroupContainer", "send FacePaintSalon OpenNextGroupContainer");
		byte[] face = Face().pixels;
		int painted = Face().paintedPixels;

		Assert.Contains("Android: ShowInterstitial(2)", play.Run("send FacePaintSalon OpenNextGroupContainer"));
		Assert.Equal("DressUp", Application.loadedLevelName);
		// The saved face mask holds the same bytes as the paint buffer, and DressUp reports the
		// same painted count.
		Assert.Equal(face, GlobalVariables.Instance.faceMask);
		Assert.Contains("FaceMask painted: " + painted, play.Show("PrincessFinalDressUp"));
		// Exceptions are logged rather than stopping the game, so their absence from the output
		// shows that opening a DressUp list works with the carried face.
		Assert.DoesNotContain("Exception", play.Run("send DressUpSalonController OpenGroup 0"));
	}
}
