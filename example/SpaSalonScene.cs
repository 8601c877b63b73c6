// The SpaSalon scene: the girl (eyes, a body surface the tanning cream and the towel paint, two brow zones with
// hairs, a wound), two containers of tools that swap (tanning cream with its hint and towel; tweezers and bandage),
// the swap buttons and the leave dialog. 1 world unit = 100 px of the Canvas; tools lie in front (z -0.5).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void SpaSalon()
	{
		// The spa controller lives on the camera object, which ToolsContainers later gets as
		// spaController.
		SpaSalonController spa = Camera().AddComponent<SpaSalonController>();
		MenuManager canvas = Canvas();
		Transform screen = canvas.transform.Find("MenuHolder/AnimationHolder");

		Transform girl = UI("Girl", screen, 0, 0, 500, 900).transform;
		GameObject body = Image("Body", girl, 0, -100, 400, 600, "Girl/Body", typeof(AdvancedMobilePaint.AdvancedMobilePaint)).gameObject;
		Image("Head", girl, 0, 300, 260, 260, "Girl/Face");
		(spa.eyeOpenLeft, spa.eyeOpenRight, spa.eyeClosedLeft, spa.eyeClosedRight) = Eyes(girl, 290);
		GameObject browZone1 = UI("BrowZone1", girl, -70, 330, 120, 40);
		GameObject browZone2 = UI("BrowZone2", girl, 70, 330, 120, 40);
		// A scale of -1 on x mirrors the second brow zone. Its hairs use the same local positions
		// as the first zone's, but land mirrored.
		browZone2.transform.localScale = new Vector3(-1, 1, 1);
		spa.fuzzyBrow1 = UI("FuzzyBrow1", browZone1.transform, 0, 0, 120, 40);
		spa.fuzzyBrow2 = UI("FuzzyBrow2", browZone2.transform, 0, 0, 120, 40);
		for (int i = 0; i < 4; i++)
		{
			// The hairs sit at x = -45 + i * 30, which is -45, -15, 15 and 45. Each is 24 wide
			// inside the 120-wide zone, with a collider and the "Brow" tag.
			Image("BrowHair" + i, spa.fuzzyBrow1.transform, -45 + i * 30, 0, 24, 30, "Girl/BrowHair", typeof(BoxCollider)).tag = "Brow";
			Image("BrowHair" + i, spa.fuzzyBrow2.transform, -45 + i * 30, 0, 24, 30, "Girl/BrowHair", typeof(BoxCollider)).tag = "Brow";
		}
		GameObject wound = Image("Wound", girl, 120, -150, 60, 60, "Girl/Wound").gameObject;

		spa.tutorialPointer = Image("TutorialPointer", screen, 60, -160, 100, 100, "UI/Hand", typeof(Animator)).gameObject;
		spa.tutorialPointer.SetActive(false);
		GameObject hint = Image("TanningCreamHint", screen, 0, -120, 120, 120, "SpaSalon/CreamHint", typeof(BoxCollider), typeof(ToolController)).gameObject;
		// Moved to z -50 so that, at the Canvas scale, it lies 0.5 world units in front, like the
		// tool containers.
		hint.transform.localPosition = new Vector3(0, -120, -50);

		GameObject tools = UI("ToolsContainers", screen, 0, -520, 720, 220, typeof(Animator), typeof(ToolsContaintersController));
		tools.transform.localPosition = new Vector3(0, -520, -50);
		// Links the SwapHolders animation at 0.5 to the SwapDone event on the containers'
		// animator.
		tools.GetComponent<Animator>().AddEvent("SwapHolders", 0.5f, "SwapDone");
		ToolsContaintersController containers = tools.GetComponent<ToolsContaintersController>();
		GameObject container0 = UI("Container0", tools.transform, 0, 0, 720, 220);
		// Container1 starts at x -1000, off the 720-wide screen. The swap holders copy the two
		// containers' starting positions in reverse order.
		GameObject container1 = UI("Container1", tools.transform, -1000, 0, 720, 220);
		containers.containers = new List<GameObject> { container0, container1 };
		containers.swapHolder1 = UI("SwapHolder1", tools.transform, -1000, 0, 720, 220);
		containers.swapHolder2 = UI("SwapHolder2", tools.transform, 0, 0, 720, 220);
		containers.spaController = spa.gameObject;
		containers.buttonSwapPrevious = Button("ButtonPrevious", screen, -300, -350);
		containers.buttonSwapNext = Button("ButtonNext", screen, 300, -350);
		containers.leaveSceneDialog = Dialog("LeaveSceneDialog", canvas);

		// The cream tool's ToolController notifies the Cream child, which holds the cream
		// controller.
		GameObject creamTool = UI("TanningCream", container0.transform, 0, 0, 150, 180, typeof(BoxCollider), typeof(ToolController));
		GameObject cream = UI("Cream", creamTool.transform, 0, 0, 150, 180, typeof(TanningCreameControler));
		Image("Bottle", cream.transform, 0, 10, 100, 160, "SpaSalon/CreamBottle");
		Image("Shadow", cream.transform, 0, -80, 120, 20, "SpaSalon/Shadow");
		TanningCreameControler creamController = cream.GetComponent<TanningCreameControler>();
		creamController.targetObject = body;
		creamController.hintObject = hint;
		creamController.mask = Texture("SpaSalon/BodyMask");
		creamController.clearTexture = Texture("SpaSalon/Clear");
		creamController.color = new Color(0.85f, 0.55f, 0.35f, 1);
		// Both the cream tool and its hint notify the same cream object and cannot be dragged. The
		// hint calls OnStartedPainting and is hidden only after it has been wired up.
		Tool(creamTool, cream, 0, "OnSelected", null, null).isDragable = false;
		Tool(hint, cream, 0, "OnStartedPainting", null, null).isDragable = false;
		hint.SetActive(false);

		GameObject towel = Image("Towel", container0.transform, 0, 0, 150, 150, "SpaSalon/Towel", typeof(BoxCollider), typeof(ToolController), typeof(TowelController)).gameObject;
		towel.GetComponent<TowelController>().targetObject = body;
		// The index is the tool's place in its container: the cream is 0 and the towel 1 in
		// Container0, the tweezers 0 and the bandage 1 in Container1.
		Tool(towel, towel, 1, "OnSelected", "OnDeselected", null);

		GameObject tweezers = Image("Tweezers", container1.transform, 0, 0, 150, 180, "SpaSalon/Tweezers", typeof(BoxCollider), typeof(ToolController), typeof(Animator), typeof(ParticleSystem), typeof(TweezersController)).gameObject;
		TweezersController tweezersController = tweezers.GetComponent<TweezersController>();
		tweezersController.targets = new List<GameObject> { browZone1, browZone2 };
		tweezersController.toolAnimator = tweezers.GetComponent<Animator>();
		tweezersController.particles = tweezers.GetComponent<ParticleSystem>();
		// The tip point sits up and to the left of the tweezers' centre.
		tweezersController.toolTip = UI("Tip", tweezers.transform, -50, 80, 10, 10);
		// Only the tweezers and the bandage get a swap callback; the other tools pass null.
		Tool(tweezers, tweezers, 0, "OnToolSelected", "OnToolDeselected", "OnSwipe");

		GameObject bandageTool = UI("BandageTool", container1.transform, 0, 0, 150, 150, typeof(BoxCollider), typeof(ToolController));
		GameObject bandage = Image("Bandage", bandageTool.transform, 0, 0, 150, 150, "SpaSalon/Bandage", typeof(Animator), typeof(BandageController)).gameObject;
		BandageController bandageController = bandage.GetComponent<BandageController>();
		bandageController.target = wound;
		bandageController.bandageFolded = Image("BandageFolded", bandage.transform, 0, 0, 100, 60, "SpaSalon/BandageFolded").gameObject;
		// The folded bandage starts hidden under the bandage.
		bandageController.bandageFolded.SetActive(false);
		Tool(bandageTool, bandage, 1, "OnSelected", "OnDeselected", "OnSwap");
	}

	// A tool that tells an object when it is picked, put down and swapped away.
	static ToolController Tool(GameObject tool, GameObject notified, int index, string onSelected, string onDeselected, string onSwap)
	{
		// The tool must already carry a ToolController; every caller adds one when it creates the
		// tool.
		ToolController controller = tool.GetComponent<ToolController>();
		controller.toolIndexInContainer = index;
		// All tools deliver their messages to children too.
		controller.sendMessageToChildren = true;
		controller.nottifyObjectsOnInteraction = new List<GameObject> { notified };
		controller.methodToTriggerOnSelected = onSelected;
		controller.methodToTriggerOnDeselected = onDeselected;
		controller.methodToTriggerOnSwap = onSwap;
		return controller;
	}
}
