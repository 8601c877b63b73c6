using UnityEngine;

public class ItemSelectScrollCustomLayout : MonoBehaviour
{
	//
	// First and last of the rows left empty for the list's native ad.
	//
	public GameObject firstRowObject;
	public GameObject secondRowObject;

	public FacebookNativeAdMask nativeAd;

	public int columns = 3;
	public float cellSize = 210;

	//
	// Lays the items out in rows from the top and shows the native ad over its rows.
	//
	void Update()
	{
		int rows = (transform.childCount + columns - 1) / columns;
		GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, rows * cellSize);

		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2((i % columns - (columns - 1) / 2f) * cellSize, rows * cellSize / 2 - (i / columns + 0.5f) * cellSize);
		}

		if(firstRowObject == null || ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
			return;

		nativeAd.gameObject.SetActive(true);
		if(!nativeAd.IsInvoking("CheckNativeAdVisibilityAndLoadAd"))
			nativeAd.StartCheckingVisibility();

		GameObject lastRowObject = secondRowObject != null ? secondRowObject : firstRowObject;
		nativeAd.transform.position = new Vector3(transform.position.x, (firstRowObject.transform.position.y + lastRowObject.transform.position.y) / 2, nativeAd.transform.position.z);
	}

	public void UndoLayout()
	{
		firstRowObject = null;
		secondRowObject = null;

		nativeAd.StopCheckingVisibility();
		nativeAd.RemoveAdCompletly();
		nativeAd.gameObject.SetActive(false);
	}
}
