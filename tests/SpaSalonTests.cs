/*
 * Drives the SpaSalon scene with mouse commands in world coordinates to test the tanning cream,
 * towel, tweezers and bandage, along with container paging and blinking. Painted reads the painted
 * pixel count of the paint component on Body, and Spa returns the controller on the main camera,
 * whose canBlink flag changes as tools are used. Tools sit in containers that ToolsContainers
 * swaps one at a time, and Next on the last container leaves for the face paint salon.
 */
using AdvancedMobilePaint;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpaSalonTests
{
	static int Painted() { return Play.Get<AdvancedMobilePaint.AdvancedMobilePaint>("Body").paintedPixels; }

	static SpaSalonController Spa() { return Camera.main.GetComponent<SpaSalonController>(); }

	// Picks the tanning cream and rubs the body from its hint.
	static Play Creamed()
	{
		// The last press is left held, so callers either continue the stroke or release it.
		return new Play("load SpaSalon", "mouse down -1.45 -5.2", "mouse up -1.45 -5.2", "mouse down 0 -1.2", "mouse move 0 -0.5");
	}

	[Fact]
	public void TanningCreamPaintsInsideTheMaskAreaWhileHeld()
	{
		Play play = new Play("load SpaSalon", "mouse down -1.45 -5.2", "mouse up -1.45 -5.2");
		Assert.Contains("TanningCreamHint [CreamHint]", play.Show("TanningCreamHint"));
		Assert.Contains("<TanningCreme>", play.Show("TutorialPointer"));
		Assert.Null(GameObject.Find("Bottle"));

		play.Run("mouse down 1.8 1.8", "mouse move 1.9 1.9");
		// Rubbing outside the mask area paints nothing.
		Assert.Equal(0, Painted());

		play.Run("mouse up 1.9 1.9", "mouse down -1.45 -5.2", "mouse up -1.45 -5.2", "mouse down 0 -1.2", "mouse move 0 -0.5");
		int painted = Painted();
		Assert.True(painted > 0);
		// While the cream is being rubbed on, blinking is off and the hint is removed.
		Assert.False(Spa().canBlink);
		Assert.Null(GameObject.Find("TanningCreamHint"));

		play.Run("mouse up 0 -0.5", "mouse down 0 0", "mouse move 0.5 0.5");
		// After release, new strokes paint nothing, blinking is allowed again and the bottle is
		// back in place.
		Assert.Equal(painted, Painted());
		Assert.True(Spa().canBlink);
		Assert.Contains("Bottle [CreamBottle]", play.Show("Bottle"));
		Assert.Null(GameObject.Find("TutorialPointer"));
	}

	[Fact]
	public void TheGirlBlinksOnlyWhileNoToolIsInUse()
	{
		// Blinking starts by itself, so the eyes are shut after 2.1 units.
		Play play = new Play("load SpaSalon", "frame 2.1");
		Assert.Contains("EyeClosedLeft", play.Show("Girl"));

		play.Run("mouse down 1.45 -5.2", "frame 3");
		// Holding a tool through three more units leaves the eyes shut.
		Assert.Contains("EyeClosedLeft", play.Show("Girl"));

		play.Run("mouse up 1.45 -5.2", "frame 0.6");
		// Releasing the tool lets the eyes open again within 0.6 units.
		Assert.DoesNotContain("EyeClosedLeft", play.Show("Girl"));
	}

	[Fact]
	public void TowelClearsTheCream()
	{
		Play play = Creamed();
		// Dragging the towel over the creamed area clears all the paint and returns the towel to x
		// 145.
		play.Run("mouse up 0 -0.5", "mouse down 1.45 -5.2", "mouse move 0 -1.2", "mouse move 0 -0.5", "mouse up 0 -0.5");

		Assert.Equal(0, Painted());
		Assert.Equal(new Vector2(145, 0), ((RectTransform)GameObject.Find("Towel").transform).anchoredPosition);
	}

	[Fact]
	public void TweezersPluckTheBrowHairsUnderTheirTip()
	{
		// The tweezers sit in the second container, so the swap must finish before they are
		// grabbed and moved up to the brows.
		Play play = new Play("load SpaSalon", "send ToolsContainers SwapNextHolder", "frame 1", "mouse down -1.45 -5.2", "mouse move 0.25 2.5");
		Assert.Contains("Tweezers <TweezersAction> (particles)", play.Show("Tweezers"));
		// Passing the tip over a hair plucks it, so BrowHair3 is already gone after the first
		// move.
		Assert.DoesNotContain("BrowHair3", play.Show("FuzzyBrow1"));

		string printed = play.Run("mouse move -0.05 2.5", "mouse move -0.35 2.5", "mouse move -0.65 2.5", "mouse move 0.75 2.5", "frame",
			"mouse move 1.05 2.5", "mouse move 1.35 2.5", "mouse move 1.65 2.5");
		// Plucking hair by hair plays no sound.
		Assert.DoesNotContain("brows!", printed);

		// Moving away once every hair is plucked ends the tweezers action, plays the brows sound
		// and leaves both brows empty.
		printed = play.Run("mouse move 1.65 0");
		Assert.Contains("Tweezers <Idle> [Tweezers]", play.Show("Tweezers"));
		Assert.Contains("Sound: brows!", printed);
		Assert.Equal("FuzzyBrow1\n", play.Show("FuzzyBrow1"));
		Assert.Equal("FuzzyBrow2\n", play.Show("FuzzyBrow2"));
	}

	[Fact]
	public void BandageStaysOnTheWoundUntilPickedAgain()
	{
		Play play = new Play("load SpaSalon", "send ToolsContainers SwapNextHolder", "frame 1", "mouse down 1.45 -5.2", "mouse move 1.2 -1.5", "mouse up 1.2 -1.5", "frame 1");
		// Once the bandage is placed on the wound, its own image is hidden and a folded bandage is
		// shown with the removal hint.
		Assert.Contains("Bandage <BandageRemovalHint> [hidden]\n    BandageFolded [BandageFolded]", play.Show("BandageTool"));

		// She blinks on: her eyes are seen shut and open again.
		int shut = 0;
		// Counting across 300 frames, a result strictly between none and all means both shut and
		// open eyes were seen.
		for (int frame = 0; frame < 300; frame++)
		{
			play.Run("frame");
			if (GameObject.Find("EyeClosedLeft") != null)
				shut++;
		}
		Assert.InRange(shut, 1, 299);

		// Clicking the placed bandage pulls it off with a sound, hides the wound and returns the
		// tool to x 145.
		string printed = play.Run("mouse down 1.2 -1.5", "mouse up 1.2 -1.5");
		Assert.Contains("Sound: ouch!", printed);
		Assert.Contains("Bandage <Idle> [Bandage]", play.Show("BandageTool"));
		Assert.Contains("Wound [hidden]", play.Show("Wound"));
		Assert.Equal(new Vector2(145, 0), ((RectTransform)GameObject.Find("BandageTool").transform).anchoredPosition);
	}

	[Fact]
	public void ContainersSwapOneAtATime()
	{
		Play play = new Play("load SpaSalon", "send ToolsContainers SwapNextHolder");
		Assert.False(Play.Get<Button>("ButtonNext").interactable);
		// During the swap, Next is disabled and Previous does nothing, not even a sound.
		Assert.DoesNotContain("Sound", play.Run("send ToolsContainers SwapPreviousHolder"));

		// After 0.6 units the swap is done: container 1 is current, the tweezers are at x -145 and
		// the bandage is at x 145.
		play.Run("frame 0.6");
		Assert.True(Play.Get<Button>("ButtonNext").interactable);
		Assert.Equal(1, Play.Get<ToolsContaintersController>("ToolsContainers").curentContainer);
		Assert.Equal(-145, ((RectTransform)GameObject.Find("Tweezers").transform).anchoredPosition.x);
		Assert.Equal(145, ((RectTransform)GameObject.Find("BandageTool").transform).anchoredPosition.x);
	}

	[Fact]
	public void SwappingPutsTheCreamBack()
	{
		// Swapping while the cream is picked puts the bottle back and removes the hint and the
		// pointer.
		Play play = new Play("load SpaSalon", "mouse down -1.45 -5.2", "mouse up -1.45 -5.2", "send ToolsContainers SwapNextHolder");

		Assert.Null(GameObject.Find("TanningCreamHint"));
		Assert.Null(GameObject.Find("TutorialPointer"));
		Assert.Contains("Bottle [CreamBottle]", play.Show("Bottle"));
	}

	[Fact]
	public void NextOnTheLastContainerGoesToTheFacePaintSalon()
	{
		Play play = new Play("load SpaSalon", "send ToolsContainers SwapNextHolder", "frame 1");
		// An interstitial is shown when leaving, but not once ads are removed.
		Assert.Contains("Android: ShowInterstitial(2)", play.Run("send ToolsContainers SwapNextHolder"));
		Assert.Equal("FacePaintSalon", Application.loadedLevelName);

		play = new Play("load SpaSalon", "send ToolsContainers SwapNextHolder", "frame 1");
		ZenvirixAndroidInApps.STATUS_REMOVEADS = true;
		Assert.DoesNotContain("ShowInterstitial", play.Run("send ToolsContainers SwapNextHolder"));
	}

	[Fact]
	public void PreviousOnTheFirstContainerAsksToLeave()
	{
		// Previous on the first container removes the tutorial pointer and opens the leave dialog
		// instead of swapping.
		Play play = new Play("load SpaSalon", "mouse down -1.45 -5.2", "mouse up -1.45 -5.2", "send ToolsContainers SwapPreviousHolder");

		Assert.Null(GameObject.Find("TutorialPointer"));
		Assert.StartsWith("LeaveSceneDialog", play.Show("LeaveSceneDialog"));
	}
}
