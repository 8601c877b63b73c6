// The item salons' scenes: FacePaintSalon (face masks, earrings, necklace), DressUp, and the FinalScreen that
// shows the girl in her saved look.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the face paint salon from the shared parts: the face with a paintable mask layer,
	/// three pages of group buttons, a hidden brush tool, the tutorial hand, the menu, one native
	/// ad, the item list and two dialogs.
	/// </summary>
	static void FacePaintSalon()
	{
		Camera();
		MenuManager canvas = Canvas();
		Transform screen = canvas.transform.Find("MenuHolder/AnimationHolder");

		// BrushController finds this object by the name "FacePaintSalon" and reads faceMaskHolder
		// from it, so both the name and that field must stay as set here.
		FacePaintSalonController salon = new GameObject("FacePaintSalon", typeof(FacePaintSalonController)).GetComponent<FacePaintSalonController>();
		salon.itemsDeffinitions = Resources.Load<TextAsset>("ItemsDefinitions");
		// Mappings numbers the categories by position, so Butterfly gets 0 and Necklace gets 9;
		// reordering the names changes which category each index opens.
		salon.categoriesMappings = Mappings("Butterfly", "Flowers", "Kitty", "Stars", "Hearts", "Rainbow", "Tiger", "Crown", "Earrings", "Necklace");
		salon.texturesToExclude = new List<ExcludeItems>();
		salon.defaultEmptyTexture = Texture("FacePaintSalon/EmptyFace");
		// The mask starts as the same texture as defaultEmptyTexture.
		salon.currentFaceMask = salon.defaultEmptyTexture;
		salon.defaultEmptySprite = Sprite("UI/Empty");
		salon.noItemSprite = Sprite("UI/NoItem");
		salon.isTutorial = true;

		Transform girl = UI("Girl", screen, 0, 150, 500, 800).transform;
		Image("Body", girl, 0, 0, 500, 800, "Girl/Face");
		// faceMaskHolder carries the paint component that BrushController fetches with
		// GetComponent, so that component must stay on this object.
		salon.faceMaskHolder = UI("FaceMask", girl, 0, 150, 300, 300, typeof(AdvancedMobilePaint.AdvancedMobilePaint));
		(salon.eyeOpenLeft, salon.eyeOpenRight, salon.eyeClosedLeft, salon.eyeClosedRight) = Eyes(girl, 170);
		// The earrings, necklace and hat start with the UI/Empty sprite, not a null one.
		salon.leftEarring = Image("EarringLeft", girl, -160, 100, 40, 80, "UI/Empty").gameObject;
		salon.rightEarring = Image("EarringRight", girl, 160, 100, 40, 80, "UI/Empty").gameObject;
		salon.necklaceHolder = Image("Necklace", girl, 0, -80, 200, 100, "UI/Empty").gameObject;
		salon.hatHolder = Image("Hat", girl, 0, 350, 300, 150, "UI/Empty").gameObject;

		salon.group1 = GroupPage("Group1", screen, 4);
		salon.group2 = GroupPage("Group2", screen, 4);
		salon.group3 = GroupPage("Group3", screen, 3);
		// Only Group1 is active at first.
		salon.group2.SetActive(false);
		salon.group3.SetActive(false);

		salon.brushHolder = UI("BrushHolder", screen, 250, -250, 150, 200);
		// UI sets only the 2D anchored position, so localPosition is set again to add z -50. With
		// the Canvas scale of 0.01 that is -0.5 world units, in front of the girl.
		salon.brushHolder.transform.localPosition = new Vector3(250, -250, -50);
		GameObject brush = Image("Brush", salon.brushHolder.transform, 0, 0, 100, 200, "FacePaintSalon/Brush", typeof(BoxCollider), typeof(ToolController), typeof(BrushController)).gameObject;
		// The brush is its own notified object, so picking it up calls its
		// BrushController.OnSelected and putting it down calls OnDeselected.
		Tool(brush, brush, 0, "OnSelected", "OnDeselected", null);
		salon.brushHolder.SetActive(false);

		salon.tutorialHolder = Image("TutorialHolder", screen, 100, -100, 200, 200, "UI/Hand", typeof(Animator)).gameObject;
		salon.tutorialHolder.SetActive(false);
		// Covers the whole 720 by 1280 screen and starts inactive.
		salon.blockInteractionObject = UI("BlockInteraction", screen, 0, 0, 720, 1280);
		salon.blockInteractionObject.SetActive(false);
		MenuButtons(screen);
		// MenuButtons must run first, because Find looks up the "MenuButtons" child it creates.
		salon.menuButtons = screen.Find("MenuButtons").gameObject;

		// Replaces the empty ad array that Canvas set.
		canvas.nativeAds = new[] { NativeAd(screen, 0, 560) };
		salon.itemsListHolder = ItemsList(canvas.transform);
		salon.itemPrefab = ItemPrefab();
		salon.leaveSceneDialog = Dialog("LeaveSceneDialog", canvas);
		salon.goToPreviosSalonDialog = Dialog("GoToPreviousSalonDialog", canvas);
	}

	/// <summary>
	/// Builds the dress-up salon: the shared girl from Girl, whose GirlSkinController is handed to
	/// the DressUpLogic holder, two pages of group buttons (4 and 5), and the same menu, ad, list
	/// and dialog parts as the face paint salon.
	/// </summary>
	static void DressUp()
	{
		Camera();
		MenuManager canvas = Canvas();
		GirlSkinController girl = Girl(canvas.transform);
		Transform screen = UI("DressUpInterface", canvas.transform.Find("MenuHolder/AnimationHolder"), 0, 0, 720, 1280).transform;

		DressUpSalonConroller salon = new GameObject("DressUpSalonController", typeof(DressUpSalonConroller)).GetComponent<DressUpSalonConroller>();
		salon.dressUpHolder = new GameObject("DressUpHolder", typeof(DressUpLogic)).GetComponent<DressUpLogic>();
		salon.dressUpHolder.Character = girl;
		salon.itemsDeffinitions = Resources.Load<TextAsset>("ItemsDefinitions");
		salon.categoriesMappings = Mappings("Hair", "Hat", "Corset", "Skirt", "Dress", "Socks", "Shoes", "Bracelet", "Bag");
		salon.defaultEmptySprite = Sprite("UI/Empty");
		salon.noItemSprite = Sprite("UI/NoItem");

		salon.group1 = GroupPage("Group1", screen, 4);
		// FrontIcon becomes the third child of GroupButton0, after Background and Icon, so the
		// icon stays at child 1.
		Image("FrontIcon", salon.group1.transform.GetChild(0), 0, 0, 110, 110, null);
		salon.group2 = GroupPage("Group2", screen, 5);
		salon.group2.SetActive(false);
		MenuButtons(screen);
		salon.menuButtons = screen.Find("MenuButtons").gameObject;

		canvas.nativeAds = new[] { NativeAd(screen, 0, 560) };
		salon.itemsListHolder = ItemsList(canvas.transform);
		// GetChild(0) of the list is Viewport, because ItemsList creates Viewport first, and
		// ListNativeAd is found by name under it.
		salon.listNativeAd = salon.itemsListHolder.transform.GetChild(0).Find("ListNativeAd").gameObject;
		salon.itemPrefab = ItemPrefab();
		salon.leaveSceneDialog = Dialog("LeaveSceneDialog", canvas);
		salon.goToPreviousSceneDialog = Dialog("GoToPreviousSceneDialog", canvas);
	}

	/// <summary>
	/// Builds the final screen: the camera, the Canvas, the shared girl and a scrolling native ad
	/// placed below her. The ad's content starts hidden behind a placeholder image.
	/// </summary>
	static void FinalScreen()
	{
		Camera();
		MenuManager canvas = Canvas();
		Girl(canvas.transform);

		GameObject adObject = UI("NativeAdScroll", canvas.transform.Find("MenuHolder/AnimationHolder"), 0, -480, 620, 260, typeof(FacebookNativeAdScroll));
		FacebookNativeAdScroll ad = adObject.GetComponent<FacebookNativeAdScroll>();
		GameObject adContent = UI("AdContent", adObject.transform, 0, 0, 620, 260);
		(ad.title, ad.iconImage, ad.callToAction, ad.callToActionButton, ad.adChoices) = AdParts(adContent.transform);
		adContent.SetActive(false);
		Image("Placeholder", adObject.transform, 0, 0, 620, 260, "UI/AdPlaceholder");
		ad.placementID = "FINAL_SCREEN_NATIVE_AD";
		ad.dualAdURL = MarketURL;
	}

	/// <summary>
	/// Each index is the name's position, so Mappings("Hair", "Hat") gives Hair 0 and Hat 1. A call
	/// with no names returns an empty list.
	/// </summary>
	static List<CategoryIndex> Mappings(params string[] categories)
	{
		List<CategoryIndex> mappings = new List<CategoryIndex>();
		for (int i = 0; i < categories.Length; i++)
			mappings.Add(new CategoryIndex { categoryName = categories[i], index = i });
		return mappings;
	}

	// Next, previous and the menu toggle; the menu holds home and restart.
	static void MenuButtons(Transform screen)
	{
		Button("ButtonPrevious", screen, -300, -330);
		Button("ButtonNext", screen, 300, -330);
		Button("ButtonMenu", screen, 300, 440);
		GameObject menu = UI("MenuButtons", screen, 300, 300, 100, 220);
		Button("ButtonHome", menu.transform, 0, 60);
		Button("ButtonRestart", menu.transform, 0, -60);
		menu.SetActive(false);
	}

	// The girl at Canvas/MainMenu/AnimationHolder/PrincessFinalDressUp, one image per part.
	static GirlSkinController Girl(Transform canvas)
	{
		Transform holder = UI("AnimationHolder", UI("MainMenu", canvas, 0, 0, 720, 1280).transform, 0, 0, 720, 1280).transform;
		GirlSkinController girl = UI("PrincessFinalDressUp", holder, 0, 80, 500, 1000, typeof(GirlSkinController)).GetComponent<GirlSkinController>();
		Transform t = girl.transform;
		girl.emptySprite = Sprite("UI/Empty");
		// Parts are created back to front: BackHair before Body, FrontHair and Hat last.
		girl.backHair = Image("BackHair", t, 0, 330, 300, 400, null);
		Image("Body", t, 0, 0, 400, 1000, "Girl/Body");
		// The face mask is a paint surface rather than an Image, the same component type as the
		// face paint salon's mask holder.
		girl.faceMask = UI("FaceMask", t, 0, 360, 150, 150, typeof(AdvancedMobilePaint.AdvancedMobilePaint)).GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>();
		girl.sockLeft = Image("SockLeft", t, -60, -380, 80, 160, null);
		girl.sockRight = Image("SockRight", t, 60, -380, 80, 160, null);
		girl.shoeLeft = Image("ShoeLeft", t, -60, -460, 90, 60, null);
		girl.shoeRight = Image("ShoeRight", t, 60, -460, 90, 60, null);
		// The pants field holds the object named "Skirt"; lookups by name must use "Skirt".
		girl.pants = Image("Skirt", t, 0, -150, 300, 250, null);
		girl.corset = Image("Corset", t, 0, 80, 220, 250, null);
		girl.dress = Image("Dress", t, 0, -50, 340, 500, null);
		girl.necklace = Image("Necklace", t, 0, 220, 140, 60, null);
		girl.bracelet = Image("Bracelet", t, -170, -20, 50, 30, null);
		girl.bag = Image("Bag", t, 190, -80, 100, 120, null);
		girl.frontHair = Image("FrontHair", t, 0, 380, 300, 250, null);
		girl.hat = Image("Hat", t, 0, 470, 260, 120, null);
		girl.earringLeft = Image("EarringLeft", t, -80, 320, 20, 40, null);
		girl.earringRight = Image("EarringRight", t, 80, 320, 20, 40, null);
		return girl;
	}
}
