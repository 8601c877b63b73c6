/*
 * Fills the shop panel with the static prices and ownership flags of ZenvirixAndroidInApps each
 * time the panel is enabled, and its buy buttons start purchases by product id. A purchase does
 * not redraw the panel here: DecorateShop must run again, or the panel be re-enabled, to show a
 * new ownership mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
	public Text priceRemoveAds;
	public Text priceUnlockAll;
	public Text priceSpecial;

	public GameObject boughtRemoveAds;
	public GameObject boughtUnlockAll;
	public GameObject boughtSpecial;

	void OnEnable()
	{
		DecorateShop();
	}

	//
	// Shows the prices and marks the in-apps that are owned.
	//
	public void DecorateShop()
	{
		priceRemoveAds.text = ZenvirixAndroidInApps.PRICE_REMOVEADS;
		priceUnlockAll.text = ZenvirixAndroidInApps.PRICE_UNLOCKALL;
		priceSpecial.text = ZenvirixAndroidInApps.PRICE_SPECIAL;

		boughtRemoveAds.SetActive(ZenvirixAndroidInApps.STATUS_REMOVEADS);
		boughtUnlockAll.SetActive(ZenvirixAndroidInApps.STATUS_UNLOCKALL);
		boughtSpecial.SetActive(ZenvirixAndroidInApps.STATUS_SPECIAL);
	}

	public void BuyRemoveAds()
	{
		ZenvirixAndroidInApps.Instance.BuyInApp(ZenvirixAndroidInApps.ID_REMOVEADS);
	}

	public void BuyUnlockAll()
	{
		ZenvirixAndroidInApps.Instance.BuyInApp(ZenvirixAndroidInApps.ID_UNLOCKALL);
	}

	public void BuySpecial()
	{
		ZenvirixAndroidInApps.Instance.BuyInApp(ZenvirixAndroidInApps.ID_SPECIAL);
	}
}
