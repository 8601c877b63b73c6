/*
 * Holds state that outlives scene loads: Awake keeps the object alive, and Instance finds it once
 * and caches it. It keeps the girl's look as strings that GirlSkinController rebuilds, the face
 * paint pixels, the lock types of the last loaded category and the items unlocked by video.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalVariables : MonoBehaviour
{
	public enum LOCK_TYPE { UNLOCKED, VIDEO_LOCK, IN_APP_PURCHASE }

	//
	// An item unlocked by watching a video.
	//
	[System.Serializable]
	public class UnlockedItem
	{
		public string categoryName;
		public int itemIndex;
	}

	private static GlobalVariables instance;
	public static GlobalVariables Instance
	{
		get
		{
			// FindObjectOfType searches only active loaded objects; with none, null is returned,
			// nothing is cached and the search runs again on the next access.
			if(instance == null)
				instance = FindObjectOfType(typeof(GlobalVariables)) as GlobalVariables;
			return instance;
		}
	}

	//
	// The girl's look, each part saved as Category#texture#localIndex#.
	//
	public string frontHair = string.Empty;
	public string backHair = string.Empty;
	public string hat = string.Empty;
	public string corrset = string.Empty;
	public string skirt = string.Empty;
	public string dress = string.Empty;
	public string sock = string.Empty;
	public string shoe = string.Empty;
	public string bracelet = string.Empty;
	public string bag = string.Empty;
	public string necklace = string.Empty;
	public string earrring = string.Empty;

	//
	// The face paint (RGBA pixels) from the face paint salon.
	//
	public byte[] faceMask;

	//
	// Lock type of each item of the category loaded last.
	//
	public List<int> itemsLockStatuses = new List<int>();

	public List<UnlockedItem> listOfItemsUnlockedByVideo = new List<UnlockedItem>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	//
	// Reads the category's line of ItemsLockConfiguration.txt: Category#lockType#lockType#...
	//
	public void LoadItemsLockConfiguration(string categoryName)
	{
		// A fresh list on each call, so a category with no line in the file leaves it empty
		// instead of keeping the previous category's values.
		itemsLockStatuses = new List<int>();

		TextAsset configuration = Resources.Load("ItemsLockConfiguration") as TextAsset;
		string[] lines = configuration.text.Split('\n');

		for(int i = 0; i < lines.Length; i++)
		{
			// Trim drops a trailing carriage return so Windows line ends still match; for the line
			// "Hats#0#1#2" and category "Hats" the list becomes 0, 1, 2, one value per item index,
			// and an empty entry makes int.Parse throw.
			string[] split = lines[i].Trim().Split('#');
			if(split[0] == categoryName)
			{
				for(int j = 1; j < split.Length; j++)
					itemsLockStatuses.Add(int.Parse(split[j]));
				break;
			}
		}
	}

	public void UnlockVideoItem(string categoryName, int itemIndex)
	{
		// An item already listed is not added again, so a repeated video reward leaves a single
		// entry.
		for(int i = 0; i < listOfItemsUnlockedByVideo.Count; i++)
		{
			if(listOfItemsUnlockedByVideo[i].categoryName == categoryName && listOfItemsUnlockedByVideo[i].itemIndex == itemIndex)
				return;
		}

		UnlockedItem item = new UnlockedItem();
		item.categoryName = categoryName;
		item.itemIndex = itemIndex;
		listOfItemsUnlockedByVideo.Add(item);
	}

	public void ResetGirlSettings()
	{
		frontHair = string.Empty;
		backHair = string.Empty;
		hat = string.Empty;
		corrset = string.Empty;
		skirt = string.Empty;
		dress = string.Empty;
		sock = string.Empty;
		shoe = string.Empty;
		bracelet = string.Empty;
		bag = string.Empty;
		necklace = string.Empty;
		earrring = string.Empty;
	}
}
