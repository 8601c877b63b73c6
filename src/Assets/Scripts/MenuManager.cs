using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	public GameObject shop;

	public GameObject popUpMessage;
	public Text popUpMessageTitle;
	public Text popUpMessageText;

	//
	// Native ads of the scene, hidden under popups.
	//
	public FacebookNativeAd[] nativeAds;

	public void ShowPopUpMenu(GameObject popUp)
	{
		popUp.SetActive(true);
		HideJustNativeAds();
	}

	//
	// Close button of a popup.
	//
	public void ClosePopUpMenu(GameObject popUp)
	{
		popUp.SetActive(false);
		ShowNativeAds();
	}

	public void ShowPopUpMessage(string title, string message)
	{
		popUpMessageTitle.text = title;
		popUpMessageText.text = message;
		ShowPopUpMenu(popUpMessage);
	}

	public void HideJustNativeAds()
	{
		for(int i = 0; i < nativeAds.Length; i++)
		{
			if(nativeAds[i].gameObject.activeSelf)
				nativeAds[i].HideAdUnderPopUp();
		}
	}

	public void ShowNativeAds()
	{
		if(ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
			return;

		for(int i = 0; i < nativeAds.Length; i++)
		{
			if(!nativeAds[i].gameObject.activeSelf)
			{
				nativeAds[i].gameObject.SetActive(true);
				nativeAds[i].LoadAd();
			}
		}
	}

	public void RemoveNativeAds()
	{
		for(int i = 0; i < nativeAds.Length; i++)
			nativeAds[i].RemoveAdCompletly();

		//
		// The open item list's ad goes too; once ads are removed its layout shows none.
		//
		foreach(ItemSelectScrollCustomLayout list in FindObjectsOfType<ItemSelectScrollCustomLayout>())
			list.UndoLayout();
	}
}
