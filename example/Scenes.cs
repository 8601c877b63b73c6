// The scenes, built in code as their scene files would hold them (scenes are not written as files), and the parts
// that several scenes share: the camera, the Canvas of every scene, dialogs, native ads, the item list.
using System;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The link that the item list's and the final screen's native ads are given as dualAdURL.
	/// </summary>
	const string MarketURL = "https://play.google.com/store/apps/details?id=com.example.game";

	/// <summary>
	/// Ties each scene name to the code that builds it. Application.LoadLevel with a name runs its
	/// builder, so these names must match the strings that are loaded, such as
	/// "StartInterstitialIntro" in Commands.Start. Splash and PreloadScene are built inline;
	/// PreloadScene also adds a PreloadScript object.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("StartInterstitialIntro", StartInterstitialIntro);
		Engine.RegisterScene("Splash", () => { Camera(); Canvas(); });
		Engine.RegisterScene("PreloadScene", () => { Camera(); Canvas(); new GameObject("PreloadScript", typeof(PreloadScript)); });
		Engine.RegisterScene("SpaSalon", SpaSalon);
		Engine.RegisterScene("FacePaintSalon", FacePaintSalon);
		Engine.RegisterScene("DressUp", DressUp);
		Engine.RegisterScene("FinalScreen", FinalScreen);
	}

	// The first scene; it also holds the objects kept across scenes.
	static void StartInterstitialIntro()
	{
		Camera();
		Canvas();
		new GameObject("ZenvirixCMS", typeof(ZenvirixCMS));
		new GameObject("ZenvirixAndroidInApps", typeof(ZenvirixAndroidInApps));
		new GameObject("GlobalVariables", typeof(GlobalVariables));

		// The loading cover hangs under a plain object rather than the Canvas and starts hidden.
		GameObject fakeLoading = new GameObject("FakeLoading", typeof(FakeLoading));
		GameObject cover = UI("Cover", fakeLoading.transform, 0, 0, 720, 1280);
		Image("Background", cover.transform, 0, 0, 720, 1280, "UI/LoadingBackground");
		Text("Loading", cover.transform, 0, 0, "Loading...");
		cover.SetActive(false);

		GameObject sounds = new GameObject("SoundManager", typeof(SoundManager));
		// Each of the nine sound names becomes one child of SoundManager, holding an AudioSource
		// and named after the sound.
		foreach (string sound in new[] { "button", "swipe", "interact", "action", "scissors", "brows!", "ouch!", "shout", "close" })
			new GameObject(sound, typeof(AudioSource)).transform.SetParent(sounds.transform);

		// The scene's own script object is created last, once every other object of this scene
		// exists.
		new GameObject("StartInterstitialIntro", typeof(StartInterstitialIntro));
	}

	// ---- parts ----

	// A UI object at (x, y) of its parent, of size (w, h).
	public static GameObject UI(string name, Transform parent, float x, float y, float w, float h, params Type[] components)
	{
		// RectTransform goes first in the type list, so the object gets a RectTransform in place
		// of a plain Transform. The extra components follow in order: passing Button gives
		// {RectTransform, Button}.
		Type[] types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		GameObject go = new GameObject(name, types);
		// With worldPositionStays false the position and size below are local to the parent. A
		// null parent leaves the object at the root, as for Canvas and ItemPrefab.
		go.transform.SetParent(parent, false);
		((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
		((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
		return go;
	}

	public static Image Image(string name, Transform parent, float x, float y, float w, float h, string sprite, params Type[] components)
	{
		Image image = UI(name, parent, x, y, w, h, components).AddComponent<Image>();
		// A null path leaves the image without a sprite rather than loading one.
		image.sprite = sprite == null ? null : Sprite(sprite);
		return image;
	}

	public static Text Text(string name, Transform parent, float x, float y, string text)
	{
		// Every text box is 400 by 60, whatever its text.
		Text t = UI(name, parent, x, y, 400, 60).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Sprite Sprite(string path)
	{
		// Resources.Load returns null when no asset of that type is at the path.
		return Resources.Load<Sprite>(path);
	}

	public static Texture2D Texture(string path)
	{
		return Resources.Load<Texture2D>(path);
	}

	static GameObject Camera()
	{
		// Tagged MainCamera so that Camera.main returns it. Placed at z -10, behind the Canvas
		// plane at z 0.
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	// The Canvas of every scene: a phone-sized screen (1 world unit = 100 px) with the MenuManager, the menu holder,
	// the popups (shop and message), because Android callbacks can reach any scene.
	static MenuManager Canvas()
	{
		GameObject canvas = UI("Canvas", null, 0, 0, 720, 1280, typeof(MenuManager));
		// Scaling by 0.01 makes the 720 by 1280 canvas 7.2 by 12.8 world units.
		canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		UI("AnimationHolder", UI("MenuHolder", canvas.transform, 0, 0, 720, 1280).transform, 0, 0, 720, 1280);
		Transform popUps = UI("PopUps", canvas.transform, 0, 0, 720, 1280).transform;

		MenuManager menu = canvas.GetComponent<MenuManager>();
		// Starts as an empty array, so scenes without ads still have one; salon scenes replace it.
		menu.nativeAds = new FacebookNativeAd[0];
		menu.shop = UI("PopUpShop", popUps, 0, 0, 640, 900, typeof(Shop));
		Shop shop = menu.shop.GetComponent<Shop>();
		Text("Title", menu.shop.transform, 0, 380, "Shop");
		Text[] prices = new Text[3];
		GameObject[] bought = new GameObject[3];
		string[] inApps = { "RemoveAds", "UnlockAll", "SpecialOffer" };
		for (int i = 0; i < 3; i++)
		{
			// Rows are stacked 220 apart: y is 200 for i = 0, -20 for i = 1 and -240 for i = 2.
			Transform inApp = Image(inApps[i], menu.shop.transform, 0, 200 - i * 220, 560, 180, "UI/ShopItem").transform;
			Text("Name", inApp, -100, 0, inApps[i]);
			prices[i] = Text("Price", inApp, 150, 0, "");
			bought[i] = Image("Bought", inApp, 230, 0, 60, 60, "UI/Bought").gameObject;
		}
		// The inApps order sets the slot mapping: 0 is RemoveAds, 1 UnlockAll and 2 SpecialOffer.
		shop.priceRemoveAds = prices[0];
		shop.priceUnlockAll = prices[1];
		shop.priceSpecial = prices[2];
		shop.boughtRemoveAds = bought[0];
		shop.boughtUnlockAll = bought[1];
		shop.boughtSpecial = bought[2];
		menu.shop.SetActive(false);

		menu.popUpMessage = UI("PopUpMessage", popUps, 0, 0, 600, 400);
		menu.popUpMessageTitle = Text("Title", menu.popUpMessage.transform, 0, 120, "");
		menu.popUpMessageText = Text("Message", menu.popUpMessage.transform, 0, 0, "");
		menu.popUpMessage.SetActive(false);
		return menu;
	}

	// A dialog whose text is at GetChild(1).GetChild(0).GetChild(1).GetChild(0).GetChild(0), as the salons look it up.
	static GameObject Dialog(string name, MenuManager canvas)
	{
		// The chain in the comment above resolves as AnimationHolder, Body, ContentHolder,
		// TextHolder, Text. It holds only because Background is created before AnimationHolder and
		// Header before ContentHolder.
		GameObject dialog = UI(name, canvas.transform.Find("PopUps"), 0, 0, 600, 400);
		Image("Background", dialog.transform, 0, 0, 720, 1280, "UI/DialogBackground");
		Transform body = UI("Body", UI("AnimationHolder", dialog.transform, 0, 0, 600, 400).transform, 0, 0, 600, 400).transform;
		Text("Header", body, 0, 150, "");
		Text("Text", UI("TextHolder", UI("ContentHolder", body, 0, 0, 560, 300).transform, 0, 0, 560, 300).transform, 0, 0, "");
		dialog.SetActive(false);
		return dialog;
	}

	// The texts, images and button that each kind of native ad fills.
	static (Text title, Image icon, Text callToAction, Button button, AdChoices adChoices) AdParts(Transform parent)
	{
		Text title = Text("Title", parent, 60, 40, "");
		Image icon = Image("Icon", parent, -220, 0, 100, 100, null);
		Text callToAction = Text("CallToAction", parent, 200, -40, "");
		// The call-to-action Button shares its object with the CallToAction text.
		Button button = callToAction.gameObject.AddComponent<Button>();
		AdChoices adChoices = Image("AdChoices", parent, 280, 60, 20, 20, null, typeof(AdChoices)).GetComponent<AdChoices>();
		return (title, icon, callToAction, button, adChoices);
	}

	// A native ad on a salon's screen: the ad's content, or its default (dual) ad when none loads.
	static FacebookNativeAd NativeAd(Transform parent, float x, float y)
	{
		GameObject go = UI("NativeAd", parent, x, y, 600, 160, typeof(FacebookNativeAd));
		FacebookNativeAd ad = go.GetComponent<FacebookNativeAd>();
		// AdContent is created first so that it is child 0, the place the AdChoices icon is moved
		// to. DualAd follows as child 1, and both start hidden.
		UI("AdContent", go.transform, 0, 0, 600, 160).SetActive(false);
		Image("DualAd", go.transform, 0, 0, 600, 160, "UI/DualAd").gameObject.SetActive(false);
		(ad.title, ad.iconImage, ad.callToAction, ad.callToActionButton, ad.adChoices) = AdParts(go.transform);
		// Only AdChoices moves under AdContent; the title, icon and call to action stay directly
		// under the ad.
		ad.adChoices.transform.SetParent(go.transform.GetChild(0), false);
		ad.placementID = "SALON_NATIVE_AD";
		ad.dualAd = true;
		ad.dualAdDefaultSprite = Sprite("UI/DualAdIcon");
		ad.dualAdDefaultTitle = "Princess Makeover: more games";
		ad.loadOnAwake = true;
		return ad;
	}

	// The list of item buttons: ItemsList/Viewport (scroll view)/Content, with the list's native ad and the
	// viewport's visibility borders.
	static GameObject ItemsList(Transform canvas)
	{
		GameObject list = UI("ItemsList", canvas, 0, -77, 720, 1126);
		GameObject viewport = UI("Viewport", list.transform, 0, 0, 720, 1002, typeof(ScrollRect));
		// Content starts with height 0, and the ScrollRect scrolls it.
		GameObject content = UI("Content", viewport.transform, 0, 0, 630, 0, typeof(ItemSelectScrollCustomLayout));
		viewport.GetComponent<ScrollRect>().content = (RectTransform)content.transform;

		GameObject adObject = UI("ListNativeAd", viewport.transform, 0, 0, 620, 400, typeof(FacebookNativeAdMask));
		FacebookNativeAdMask ad = adObject.GetComponent<FacebookNativeAdMask>();
		GameObject adContent = UI("AdContent", adObject.transform, 0, 0, 620, 400);
		(ad.title, ad.iconImage, ad.callToAction, ad.callToActionButton, ad.adChoices) = AdParts(adContent.transform);
		adContent.SetActive(false);
		Image("Placeholder", adObject.transform, 0, 0, 620, 400, "UI/AdPlaceholder");
		// The ad's borders sit at its corners, half of 620 by 400: (-310, 200) and (310, -200).
		ad.nativeTopLeftBorder = UI("NativeTopLeftBorder", adObject.transform, -310, 200, 1, 1).transform;
		ad.nativeBottomRightBorder = UI("NativeBottomRightBorder", adObject.transform, 310, -200, 1, 1).transform;
		// The viewport's borders sit at ±501, half of its 1002 height.
		ad.topBorder = UI("TopBorder", viewport.transform, 0, 501, 1, 1).transform;
		ad.bottomBorder = UI("BottomBorder", viewport.transform, 0, -501, 1, 1).transform;
		ad.vertical = true;
		ad.placementID = "ITEM_LIST_NATIVE_AD";
		ad.dualAdURL = MarketURL;
		adObject.SetActive(false);
		// The ad starts inactive; the Content's layout component gets a reference to it.
		content.GetComponent<ItemSelectScrollCustomLayout>().nativeAd = ad;

		Image("CloseButton", list.transform, 300, 520, 80, 80, "UI/Close", typeof(Button));
		list.SetActive(false);
		return list;
	}

	// The item button prefab: frame, content icon, secondary content icon, lock icon.
	static GameObject ItemPrefab()
	{
		// The frame has no parent, so it is built at the root before going through Engine.Prefab.
		GameObject item = Image("ItemPrefab", null, 0, 0, 200, 200, "UI/ItemFrame", typeof(Button), typeof(ItemController)).gameObject;
		ItemController controller = item.GetComponent<ItemController>();
		controller.contentIcon = Image("Content", item.transform, 0, 0, 160, 160, null).gameObject;
		// contentIcon is stored as a GameObject, but secondaryContentIcon as its Image.
		controller.secondaryContentIcon = Image("SecondaryContent", item.transform, 0, 0, 160, 160, null);
		// Sits in the frame's top right: offset (70, 70) in a 200 by 200 frame.
		controller.lockIcon = Image("Lock", item.transform, 70, 70, 60, 60, null).gameObject;
		controller.watchWideoIcon = Sprite("UI/WatchVideo");
		controller.buyInAppIcon = Sprite("UI/BuyInApp");
		return Engine.Prefab(item);
	}

	// The girl's open eyes, and her closed ones hidden: left open, right open, left closed, right closed.
	static (GameObject, GameObject, GameObject, GameObject) Eyes(Transform girl, float y)
	{
		// The closed eyes are created first and hidden, so the open eyes, created later at the
		// same spots, are the later siblings; the return order differs from this creation order.
		GameObject closedLeft = Image("EyeClosedLeft", girl, -60, y, 60, 30, "Girl/EyeClosed").gameObject;
		GameObject closedRight = Image("EyeClosedRight", girl, 60, y, 60, 30, "Girl/EyeClosed").gameObject;
		closedLeft.SetActive(false);
		closedRight.SetActive(false);
		return (Image("EyeOpenLeft", girl, -60, y, 60, 30, "Girl/EyeOpen").gameObject, Image("EyeOpenRight", girl, 60, y, 60, 30, "Girl/EyeOpen").gameObject, closedLeft, closedRight);
	}

	// Group buttons of a salon's page; each button's icon is its child 1.
	static GameObject GroupPage(string name, Transform parent, int buttons)
	{
		GameObject page = UI(name, parent, 0, -450, 720, 200);
		for (int i = 0; i < buttons; i++)
		{
			// Buttons are centred around x = 0, 140 apart. For 4 buttons the offsets are -1.5 to
			// 1.5 steps, giving -210, -70, 70, 210; for 3 they are -140, 0, 140. The 2f keeps the
			// half step that integer division would drop for even counts.
			Transform button = UI("GroupButton" + i, page.transform, (i - (buttons - 1) / 2f) * 140, 0, 130, 130, typeof(Button)).transform;
			// Background is created before Icon, which puts the icon at child 1.
			Image("Background", button, 0, 0, 130, 130, "UI/GroupButton");
			Image("Icon", button, 0, 0, 110, 110, null);
		}
		return page;
	}

	static GameObject Button(string name, Transform parent, float x, float y)
	{
		// Every menu and swap button is 100 by 100 with the UI/Button sprite.
		return Image(name, parent, x, y, 100, 100, "UI/Button", typeof(Button)).gameObject;
	}
}
