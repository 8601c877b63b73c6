/*
 * Runs a face-painting salon scene. On Start it parses a text asset of item definitions into
 * categories, keeping only the categories named in categoriesMappings. It then hands the current
 * mask texture to the paint component, fills the first of three panels with category previews and
 * starts a blink loop that reschedules itself. OpenGroup builds a list of item icons for one
 * mapping index, with a leading "no item" entry and lock badges. OnItemClick either starts an
 * unlock flow or applies the pick to the mask brush, earrings or necklace, depending on
 * currentGroup. The next/previous handlers move through panels 0–2, and stepping past the last one
 * saves the painted pixels and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FacePaintSalonController : MonoBehaviour {

	/// <summary>
	/// Parsed by LoadItemsDeffinitions: a line holding '%' opens a category, the '#'-separated
	/// lines after it are its items, and any line containing '//' is ignored.
	/// </summary>
	public TextAsset itemsDeffinitions;

	/// <summary>
	/// Filled at Start in the order categories first appear in itemsDeffinitions, not in mapping
	/// order, which is why every lookup matches by name.
	/// </summary>
	public List<Category> categories;
	/// <summary>
	/// Compared against CategoryIndex.index in OpenGroup and MapToCategoryIndex, but used as a list
	/// position into categoriesMappings in OnItemClick and the unlock handlers. Restart sets it to
	/// -1 so the next OpenGroup rebuilds.
	/// </summary>
	public int currentGroup;
	/// <summary>
	/// Given to the paint component at Start, and set as brush and brush target after a pick in
	/// groups 0–7.
	/// </summary>
	public Texture2D currentFaceMask;
	public Sprite currentEarring;

	public Sprite currentHeadPeace;
	public Sprite currentNecklace;

	public Texture2D defaultEmptyTexture;

	public GameObject itemsListHolder;
	public GameObject itemPrefab;
	public bool isFrontMask;
	public GameObject faceMaskHolder;
	public GameObject brushHolder;
	public GameObject leftEarring;
	public GameObject rightEarring;
	public GameObject necklaceHolder;
	public GameObject hatHolder;
	/// <summary>
	/// Pairs a numeric slot with a category name. SetGroup reads slots 0–3, 4–7 and 8–10 for the
	/// three panels, and only the named categories are loaded.
	/// </summary>
	public List<CategoryIndex> categoriesMappings;

	public GameObject group1;
	public GameObject group2;
	public GameObject group3;

	/// <summary>
	/// Which of group1, group2 and group3 is shown; the next/previous handlers keep it within 0–2.
	/// </summary>
	public int currentGroupHolder;

	/// <summary>
	/// While true, picking a mask plays the mask tutorial and activates the input blocker;
	/// OnToolDeselection clears it.
	/// </summary>
	public bool isTutorial;

	public Sprite defaultEmptySprite;

	/// <summary>
	/// Use this when user doesn't select any texture
	/// </summary>
	public Sprite noItemSprite;

	public GameObject tutorialHolder;

	public GameObject blockInteractionObject;

	public GameObject menuButtons;

	/// <summary>
	/// Item index stored when a video-locked item is tapped, read later by OnUnlockItemVideo; -1
	/// until then.
	/// </summary>
	public int itemIndexToUnlock = -1;

	/// <summary>
	/// When true, the parser marks every item UNLOCKED and in-app lock badges are hidden.
	/// </summary>
	public bool inAppItemsUnlocked;

	/// <summary>
	/// Blink flips eyesShut; with canBlink false the eyes stay as they are but the timer keeps
	/// rescheduling.
	/// </summary>
	public bool eyesShut;
	public bool canBlink = true;

	public GameObject eyeOpenLeft;
	public GameObject eyeOpenRight;

	public GameObject eyeClosedLeft;
	public GameObject eyeClosedRight;

	public GameObject leaveSceneDialog;

	/// <summary>
	/// Per-category texture names dropped while parsing; an excluded item takes no index, so the
	/// items after it shift down.
	/// </summary>
	public List<ExcludeItems> texturesToExclude;

	public GameObject goToPreviosSalonDialog;

	// Use this for initialization
	void Start () {

		// Read before parsing, because LoadItemsDeffinitions checks inAppItemsUnlocked for each
		// item.
		if(ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
			inAppItemsUnlocked = true;

		//Load items deffinition
		categories = new List<Category>();

		List<string> categoriesList = new List<string>();

		// Only names present in categoriesMappings are passed as the filter, so definitions for
		// any other category are skipped.
		for(int i = 0; i < categoriesMappings.Count; i++)
		{
			categoriesList.Add(categoriesMappings[i].categoryName);
		}

		LoadItemsDeffinitions(categoriesList);

		// Painting starts on whatever texture currentFaceMask holds when the scene starts.
		faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture(currentFaceMask);

		// Fills group1's previews from slots 0–3; this needs categories to be loaded first.
		SetGroup(0);

		// Starts the blink cycle; Blink schedules its own next call every time it runs.
		Invoke("Blink", 2f);

		// The layout resize runs 0.1 s after start and uses the canvas size at that moment.
		Invoke("ChangeAnchor", 0.1f);
	}

	/// <summary>
	/// Sizes the list's parent and the popup layer to the full canvas. showAds becomes true when
	/// the remove-ads or special status is set. In that case the list fills the canvas at position
	/// zero and the menu holder's top offset becomes -30; otherwise the list gets 88% of the canvas
	/// height.
	/// </summary>
	public void ChangeAnchor()
	{
		bool showAds = false;
		if(ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
		{
			showAds = true;
		}

		float w = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.width;
		float h = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.height;

		itemsListHolder.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);

		if(showAds)
		{
			itemsListHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
			itemsListHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		}
		else
		{
			itemsListHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h * 0.88f);
		}

		// The list's first child keeps its width and gets 89% of the list height; for example, a
		// canvas 1000 high without the flag gives a list of 880 and a child of 783.2.
		itemsListHolder.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(itemsListHolder.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>().sizeDelta.x, itemsListHolder.GetComponent<RectTransform>().sizeDelta.y * 0.89f);

		GameObject.Find("Canvas/PopUps").GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);

		if(showAds)
		{
			GameObject menuHolder = GameObject.Find("Canvas/MenuHolder/AnimationHolder");
			menuHolder.GetComponent<RectTransform>().offsetMax = new Vector2(menuHolder.GetComponent<RectTransform>().offsetMax.x, -30f);
		}
	}

	/// <summary>
	/// Swaps the open and closed eye objects, then reschedules: 0.5 s after closing, or a random
	/// 2–5 s after opening, so each blink lasts half a second. With canBlink false nothing swaps,
	/// and the delay follows the unchanged eyesShut value.
	/// </summary>
	void Blink()
	{
		if(canBlink)
		{
			if(!eyesShut)
			{
				eyeOpenLeft.SetActive(false);
				eyeOpenRight.SetActive(false);

				eyeClosedLeft.SetActive(true);
				eyeClosedRight.SetActive(true);
				eyesShut = true;
			}
			else
			{
				eyeOpenLeft.SetActive(true);
				eyeOpenRight.SetActive(true);

				eyeClosedLeft.SetActive(false);
				eyeClosedRight.SetActive(false);
				eyesShut = false;
			}
		}

		if(eyesShut)
		{
			Invoke("Blink", 0.5f);
		}
		else
		{
			Invoke("Blink", Random.Range(2f, 5f));
		}
	}

	/// <summary>
	/// Returns to the first panel with no accessories and an empty paint texture, and hides the
	/// brush. currentGroup becomes -1 so OpenGroup's reuse check cannot match and the next list is
	/// rebuilt from scratch.
	/// </summary>
	public void Restart()
	{
		SoundManager.Instance.PlaySound("button");
		group2.SetActive(false);
		group3.SetActive(false);

		group1.SetActive(true);

		SetGroup(0);

		currentGroupHolder = 0;
		currentGroup = -1;

		leftEarring.GetComponent<Image>().sprite = defaultEmptySprite;
		rightEarring.GetComponent<Image>().sprite = defaultEmptySprite;

		necklaceHolder.GetComponent<Image>().sprite = defaultEmptySprite;
		hatHolder.GetComponent<Image>().sprite = defaultEmptySprite;

		GlobalVariables.Instance.ResetGirlSettings();

		faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture(defaultEmptyTexture);

		brushHolder.SetActive(false);
	}

	/// <summary>
	/// Loads every sprite at Resources path Items/&lt;category&gt;/&lt;textureName&gt; and takes
	/// the one at the item's localIndex. It logs the path and returns null when nothing loads. It
	/// does not check isFromSprite, and itemIndex is the item's position in that category's list.
	/// </summary>
	public Sprite LoadSpriteAt(int categoryIndex, int itemIndex)
	{
		Sprite sprite = null;
		Sprite[] textures = Resources.LoadAll<Sprite>("Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName);
		if(textures.Length == 0)
		{
			Debug.Log("NULL: Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName);
			return sprite;
		}
		sprite = textures[categories[categoryIndex].items[itemIndex].localIndex];

		if(sprite == null)
		{
			Debug.Log("NO SPRITE FOUND!");
		}
		return sprite;
	}

	/// <summary>
	/// Finds the category's position by name, falling back to 0 when no name matches, then loads
	/// all sprites at the item's path. Plain items take sprite 0 and sprite-sheet items take
	/// localIndex. Unlike the other overload it does not check for an empty load before indexing.
	/// </summary>
	public Sprite LoadSpriteAt(string categoryName, int itemIndex)
	{
		Sprite sprite = null;
		int index = 0;

		for(int i = 0; i < categories.Count; i++)
		{
			if(categories[i].name == categoryName)
			{
				index = i;
				break;
			}
		}

		Debug.Log("LOAD PATH: Items/" + categoryName + "/" + categories[index].items[itemIndex].textureName + " index " + itemIndex);
		Debug.Log("INDEX " + itemIndex + "LOCAL " + categories[index].items[itemIndex].localIndex);
		Sprite[] textures = Resources.LoadAll<Sprite>("Items/" + categoryName + "/" + categories[index].items[itemIndex].textureName);


		if(!categories[index].items[itemIndex].isFromSprite)
			sprite = textures[0];
		else
			sprite = textures[categories[index].items[itemIndex].localIndex];

		if(sprite == null)
		{
			Debug.Log("NO SPRITE FOUND!");
		}
		return sprite;
	}

	/// <summary>
	/// Reads the definitions line by line; a null wantedCategories loads every category. Each new
	/// category calls LoadItemsLockConfiguration(cName) before its items are read, and the item
	/// loop then uses GlobalVariables.itemsLockStatuses by item position.
	/// </summary>
	public void LoadItemsDeffinitions(List<string> wantedCategories)
	{
		string[] lines = itemsDeffinitions.text.Split('\n');

		int categoryIndex = 0;
		bool skipCategory = false;

		int itemIndexInCategory = 0;
		for(int i = 0; i < lines.Length; i++)
		{
			//Should we skip this line?
			if(lines[i].Contains("//") || string.IsNullOrEmpty(lines[i]))
			{
				continue;
			}

			//It's time to load the next category?	
			if(lines[i].Contains("%"))
			{
				// The category name is the text between the first and second '%', so a header
				// "%Masks%" gives "Masks".
				string cName = lines[i].Split('%')[1];

				//Should we skip the category?
				if(wantedCategories != null)
				{
					// An unwanted header only sets skipCategory; its item lines are then ignored
					// until the next wanted header.
					if(!wantedCategories.Contains(cName))
					{
						skipCategory = true;
						continue;
					}
					else
						skipCategory = false;
				}
				else
					skipCategory = false;

				// Searches for an existing category with this name; when none matches,
				// categoryIndex ends equal to categories.Count, which is exactly where the new
				// category is appended.
				if(categories.Count > 0)
				{
					categoryIndex = 0;
					for(int j = 0; j < categories.Count; j++)
					{
						if(categories[j].name == cName)
							break;

						categoryIndex++;
					}

					if(categoryIndex == categories.Count)
					{
						Category c =new Category();
						c.name = cName;
						c.items = new List<Item>();
						categories.Add(c);

						GlobalVariables.Instance.LoadItemsLockConfiguration(cName);

						itemIndexInCategory = 0;
					}
				}
				else
				{
					// With no categories yet, the new one lands at position 0, matching
					// categoryIndex's initial value.
					Category c =new Category();
					c.name = cName;
					c.items = new List<Item>();
					categories.Add(c);

					GlobalVariables.Instance.LoadItemsLockConfiguration(cName);

					itemIndexInCategory = 0;
				}
			}
			else
			{
				//Are we skipping this category?
				if(skipCategory || string.IsNullOrEmpty(lines[i]))
					continue;

				//Load item
				string[] splitLine = lines[i].Split('#');
				//Continue loading items in the current category
				Item item = new Item(); 
				// Fields by position: 0 name, 2 texture name, 3 lock type, 4 front-mask flag, 5
				// sprite-sheet flag, then for sheet items 6 local index, 7 symmetric flag, 8 split
				// flag, 9 split texture. Field 1 is not read, and a line with fewer than six
				// fields throws.
				item.name = splitLine[0];
				// Counts only the items kept in this category, so index equals the item's position
				// in its category's items list.
				item.index = itemIndexInCategory;

				item.textureName = splitLine[2];

				item.lockType = int.Parse(splitLine[3]);

				item.isFrontMask = bool.Parse(splitLine[4]);

				item.isFromSprite = bool.Parse(splitLine[5]);
				// The sheet fields are optional. Seven fields set localIndex, eight also set
				// isSymmetricPair, and nine or more set both pair flags; a split pair clears
				// isSymmetricPair and reads splitTextureName from a tenth field.
				if(item.isFromSprite)
				{
					if(splitLine.Length >= 7)
						item.localIndex = int.Parse(splitLine[6]);
					if(splitLine.Length >= 8)
					{
						if(splitLine.Length >= 9)
						{
							item.isSymmetricPair = bool.Parse(splitLine[7]);
							item.isSplitPair = bool.Parse(splitLine[8]);
							if(item.isSplitPair)
							{
								item.isSymmetricPair = false;

								item.splitTextureName = splitLine[9];
							}
						}
						else
							item.isSymmetricPair = bool.Parse(splitLine[7]);
					}
				}

				// The lock type parsed from field 3 is always overwritten: by the saved status at
				// this item's index when itemsLockStatuses has entries, otherwise by 0.
				if(GlobalVariables.Instance.itemsLockStatuses.Count > 0)
				{
					item.lockType = GlobalVariables.Instance.itemsLockStatuses[item.index];
				}
				else
					item.lockType = 0;

				// The unlock purchase overrides both of those results.
				if(inAppItemsUnlocked)
					item.lockType = (int)GlobalVariables.LOCK_TYPE.UNLOCKED;

				bool isTextureExcluded = false;
				// Matches on category name and exact texture name; the outer loop stops at the
				// first hit.
				for(int j = 0; j <  texturesToExclude.Count; j++)
				{
					if(categories[categoryIndex].name == texturesToExclude[j].categoryName)
					{
						for(int k = 0; k < texturesToExclude[j].textureName.Count; k++)
						{
							if(texturesToExclude[j].textureName[k] == item.textureName)
							{
								isTextureExcluded = true;
								break;
							}
						}

					}
					if(isTextureExcluded)
						break;
				}

				// Excluded items are neither stored nor counted, so the indices of later items
				// stay contiguous.
				if(!isTextureExcluded)
				{
					categories[categoryIndex].items.Add(item);
					itemIndexInCategory++;
				}
			}
		}
	}

	/// <summary>
	/// Sets the flag for later list builds. If the list is open, it also hides the badge on
	/// children 1 through childCount-1, which passes over the "no item" entry at child 0.
	/// </summary>
	public void OnUnlockItemsBought()
	{
		inAppItemsUnlocked = true;

		if(itemsListHolder.activeInHierarchy)
		{
			int index = 0;
			for(int i = 0; i < categories.Count; i++)
			{
				if(categories[i].name == categoriesMappings[currentGroup].categoryName)
				{
					index = i;
					break;
				}
			}

			for(int i = 0; i <  itemsListHolder.transform.GetChild(0).GetChild(0).childCount - 1; i++)
			{
				if(itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i+1).gameObject.GetComponent<ItemController>() != null)
				{
					itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i+1).gameObject.GetComponent<ItemController>().lockIcon.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Records a video unlock for itemIndexToUnlock under the current category name, falling back
	/// to category 0 if no name matches. It then hides the badge on the first icon whose index
	/// matches; nothing happens while the list is closed.
	/// </summary>
	public void OnUnlockItemVideo()
	{
		if(itemsListHolder.activeInHierarchy)
		{
			int index = 0;
			for(int i = 0; i < categories.Count; i++)
			{
				if(categories[i].name == categoriesMappings[currentGroup].categoryName)
				{
					index = i;

					break;
				}
			}

			GlobalVariables.Instance.UnlockVideoItem(categories[index].name, itemIndexToUnlock);

			for(int i = 1; i <  itemsListHolder.transform.GetChild(0).GetChild(0).childCount; i++)
			{
				if(itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.GetComponent<ItemController>().index == itemIndexToUnlock)
				{
					itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.GetComponent<ItemController>().lockIcon.SetActive(false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Shows the list for the mapping whose index equals the argument. Reopening the same group
	/// with icons still present only reactivates the list, hides native ads without the ad-free
	/// status, and clears all badges under unlock-all or special. Any other call destroys the old
	/// icons and rebuilds the list.
	/// </summary>
	public void OpenGroup(int index)
	{
		SoundManager.Instance.PlaySound("button");
		if(currentGroup == index && itemsListHolder.transform.GetChild(0).GetChild(0).childCount > 0)
		{
			itemsListHolder.SetActive(true);

			Vector3 pos = new Vector3(itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y - itemsListHolder.transform.GetChild(0).GetChild(0).childCount * 210 / 2, 0);

			if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
				GameObject.Find("Canvas").GetComponent<MenuManager>().HideJustNativeAds();

			if(ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
			{
				for(int i = 0; i <  itemsListHolder.transform.GetChild(0).GetChild(0).childCount; i++)
				{
					itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.GetComponent<ItemController>().lockIcon.SetActive(false);
				}
			}
			return;
		}

		// Set before the rebuild so OnItemClick and the unlock handlers resolve this same
		// category.
		currentGroup = index;

		for(int i = 0; i < itemsListHolder.transform.GetChild(0).GetChild(0).childCount; i++)
		{
			Destroy(itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i).gameObject);
		}
		// Destroy only takes effect at the end of the frame, so DetachChildren removes the old
		// icons right away; without it, childCount would still include them in the rebuild and the
		// position offset below.
		itemsListHolder.transform.GetChild(0).GetChild(0).DetachChildren();

		string categoryName = string.Empty;

		// If no mapping has this index, categoryName stays empty, no category matches, and the
		// list holds only the "no item" entry.
		for(int i = 0; i < categoriesMappings.Count; i++)
		{
			if(categoriesMappings[i].index == index)
			{
				categoryName = categoriesMappings[i].categoryName;
				break;
			}
		}

		//NO ITEM 
		GameObject noItemIcon = (GameObject) Instantiate(itemPrefab, itemsListHolder.transform.position, Quaternion.identity);
		// Child 0 is always the "no item" entry with index -1, which OnItemClick treats as
		// removing the current choice.
		noItemIcon.transform.SetParent(itemsListHolder.transform.GetChild(0).GetChild(0));
		noItemIcon.transform.GetComponent<RectTransform>().localScale = Vector3.one;

		noItemIcon.GetComponent<ItemController>().index = -1;
		noItemIcon.GetComponent<ItemController>().contentIcon.GetComponent<Image>().sprite = noItemSprite;
		noItemIcon.GetComponent<ItemController>().sceneController = this.gameObject;
		noItemIcon.GetComponent<ItemController>().lockIcon.SetActive(false);

		GameObject firstEmpty = null;

		Transform holderTransform = itemsListHolder.transform.GetChild(0).GetChild(0);

		for(int i = 0; i < categories.Count; i++)
		{
			if(categories[i].name == categoryName)
			{

				for(int j = 0; j < categories[i].items.Count; j++)
				{
					// Without the remove-ads or special status, six invisible spacers are inserted
					// before the sixth item, with their Image, Button and child Images disabled.
					// The first spacer becomes firstRowObject and the fifth becomes
					// secondRowObject for ItemSelectScrollCustomLayout.
					if(j == 5 && !ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
					{
						for(int k = 0; k < 6; k++)
						{
							firstEmpty = (GameObject) Instantiate(itemPrefab, itemsListHolder.transform.position, Quaternion.identity);
							firstEmpty.transform.SetParent(holderTransform);
							firstEmpty.GetComponent<Image>().enabled = false;
							firstEmpty.GetComponent<Button>().enabled = false;
							for(int l = 0; l < firstEmpty.transform.childCount; l++)
							{
								if(firstEmpty.transform.GetChild(l).gameObject.GetComponent<Image>() != null)
								{
									firstEmpty.transform.GetChild(l).gameObject.GetComponent<Image>().enabled = false;
								}
							}
							firstEmpty.transform.GetComponent<RectTransform>().localScale = Vector3.one;

							if(k == 0)
								holderTransform.gameObject.GetComponent<ItemSelectScrollCustomLayout>().firstRowObject = firstEmpty;

							if(k == 4)
								holderTransform.gameObject.GetComponent<ItemSelectScrollCustomLayout>().secondRowObject = firstEmpty;
						}
					}

					GameObject groupIcon = (GameObject) Instantiate(itemPrefab, itemsListHolder.transform.position, Quaternion.identity);
					groupIcon.transform.SetParent(itemsListHolder.transform.GetChild(0).GetChild(0));
					groupIcon.transform.GetComponent<RectTransform>().localScale = Vector3.one;

					// The parsed index equals j, since excluded items take no index, so the click
					// index and the sprite lookup agree.
					groupIcon.GetComponent<ItemController>().index = categories[i].items[j].index;
					groupIcon.GetComponent<ItemController>().contentIcon.GetComponent<Image>().sprite = LoadSpriteAt(categoryName, j);
					groupIcon.GetComponent<ItemController>().sceneController = this.gameObject;

					// Lock badges: type 0 shows none. Type 1 shows the video icon unless this
					// category and j appear in listOfItemsUnlockedByVideo or unlock-all/special is
					// set. Type 2 shows the buy icon unless inAppItemsUnlocked; any other value
					// shows none.
					if(categories[i].items[j].lockType == 0)
					{
						groupIcon.GetComponent<ItemController>().lockIcon.SetActive(false);
					}
					else if(categories[i].items[j].lockType == 1)
					{
						bool isItemUnlockedByVideo = false;
						for(int k = 0; k < GlobalVariables.Instance.listOfItemsUnlockedByVideo.Count; k++)
						{
							if(GlobalVariables.Instance.listOfItemsUnlockedByVideo[k].categoryName == categoryName && GlobalVariables.Instance.listOfItemsUnlockedByVideo[k].itemIndex == j)
							{
								isItemUnlockedByVideo = true;
								break;
							}
						}

						if(ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
							isItemUnlockedByVideo = true;

						if(!isItemUnlockedByVideo)
						{
							groupIcon.GetComponent<ItemController>().lockIcon.SetActive(true);
							groupIcon.GetComponent<ItemController>().lockIcon.GetComponent<Image>().sprite = groupIcon.GetComponent<ItemController>().watchWideoIcon;
						}
						else
							groupIcon.GetComponent<ItemController>().lockIcon.SetActive(false);
					}
					else if(categories[i].items[j].lockType == 2)
					{
						if(!inAppItemsUnlocked)
						{
							groupIcon.GetComponent<ItemController>().lockIcon.SetActive(true);
							groupIcon.GetComponent<ItemController>().lockIcon.GetComponent<Image>().sprite = groupIcon.GetComponent<ItemController>().buyInAppIcon;
						}
						else
							groupIcon.GetComponent<ItemController>().lockIcon.SetActive(false);
					}
					else
						groupIcon.GetComponent<ItemController>().lockIcon.SetActive(false);

					//For set second row
					if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
					{
						// For categories of at most four items without the ad-free status, the
						// icon where (j + 1) is a multiple of 3 becomes firstRowObject; with four
						// items that is j = 2.
						if(categories[i].items.Count + 1 < 6 && (j + 1) % 3 == 0)
						{
							holderTransform.gameObject.GetComponent<ItemSelectScrollCustomLayout>().firstRowObject = groupIcon;
						}
					}
				}
				break;
			}
		}

		itemsListHolder.SetActive(true);

		// Shifts the content down by half of childCount × 210 using integer math; for example, 1
		// "no item" + 8 items + 6 spacers = 15 children gives 1575.
		itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition = new Vector3(itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y - itemsListHolder.transform.GetChild(0).GetChild(0).childCount * 210 / 2, 0);
		// Native ads stay hidden while the list is open; CloseItemHolder shows them again.
		if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
			GameObject.Find("Canvas").GetComponent<MenuManager>().HideJustNativeAds();
	}

	/// <summary>
	/// Below panel 2, it hides the current panel, shows the next one and refreshes its previews,
	/// keeping the visible panel in step with currentGroupHolder. From the last panel it saves the
	/// painted pixels, shows an interstitial without the ad-free status, sets
	/// PreloadScript.nextScene and loads the preload scene.
	/// </summary>
	public void OpenNextGroupContainer()
	{
		SoundManager.Instance.PlaySound("button");
		brushHolder.SetActive(false);
		if(currentGroupHolder < 2)
		{
			switch(currentGroupHolder)
			{
			case 0:
				group1.SetActive(false);
				break;
			case 1:
				group2.SetActive(false);
				break;
			case 2:
				group3.SetActive(false);
				break;
			}

			currentGroupHolder ++;

			switch(currentGroupHolder)
			{
			case 0:
				group1.SetActive(true);
				break;
			case 1:
				group2.SetActive(true);
				break;
			case 2:
				group3.SetActive(true);
				break;
			}

			SetGroup(currentGroupHolder);
		}
		else
		{
			//Salon 1 end! Send data
			SaveCurrentFaceMask();

			if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
				ZenvirixCMS.Instance.ShowInterstitial(2);
			PreloadScript.nextScene = "DressUp";
			Application.LoadLevel("PreloadScene");
		}
	}

	public void HomeButtonClick()
	{
		// Sets the confirmation text on a fixed child path of the dialog and opens it; this method
		// only asks, and leaving is handled by the dialog.
		leaveSceneDialog.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Are you sure you want to go back to main menu? Current progress will be erased.";
		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(leaveSceneDialog);

		return;
	}

	/// <summary>
	/// Mirrors OpenNextGroupContainer going backwards; from the first panel it opens
	/// goToPreviosSalonDialog with its text set instead of changing panels.
	/// </summary>
	public void OpenPreviousGroupContainer()
	{
		SoundManager.Instance.PlaySound("button");
		brushHolder.SetActive(false);
		if(currentGroupHolder > 0)
		{
			switch(currentGroupHolder)
			{
			case 0:
				group1.SetActive(false);
				break;
			case 1:
				group2.SetActive(false);
				break;
			case 2:
				group3.SetActive(false);
				break;
			}

			currentGroupHolder --;

			switch(currentGroupHolder)
			{
			case 0:
				group1.SetActive(true);
				break;
			case 1:
				group2.SetActive(true);
				break;
			case 2:
				group3.SetActive(true);
				break;
			}

			SetGroup(currentGroupHolder);
		}
		else
		{
			goToPreviosSalonDialog.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Are you sure you want to go back the the previous salon? Current progress will be erased.";
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(goToPreviosSalonDialog);
		}
	}

	/// <summary>
	/// Sets the group.
	/// </summary>
	/// <param name="index">0 = group1
	/// 1 = group2</param>
	public void SetGroup(int index)
	{
		// For each slot of the chosen panel, it finds the mapping with that slot index and the
		// loaded category with the same name, then puts the category's first sprite into child 1
		// of the slot's object. A slot with no mapping or no loaded category keeps its old sprite.
		switch(index)
		{
		case 0:
			{
				for(int i = 0; i < 4; i++)
				{
					for(int j = 0; j < categoriesMappings.Count; j++)
					{
						if(categoriesMappings[j].index == i)
						{
							//Load from list
							for(int k = 0; k < categories.Count; k++)
							{
								if(categories[k].name == categoriesMappings[j].categoryName)
								{
									Sprite sprite = LoadSpriteAt(k, 0);

									group1.transform.GetChild(i).GetChild(1).gameObject.GetComponent<Image>().sprite = sprite;
									break;
								}
							}
							break;
						}
					}
				}
			}
			break;
		case 1:
			{
				for(int i = 4; i < 8; i++)
				{
					for(int j = 0; j < categoriesMappings.Count; j++)
					{
						if(categoriesMappings[j].index == i)
						{
							//Load from list
							for(int k = 0; k < categories.Count; k++)
							{
								if(categories[k].name == categoriesMappings[j].categoryName)
								{
									Sprite sprite = LoadSpriteAt(k, 0);
									// i % 4 maps slots 4–7 to children 0–3 of group2.
									group2.transform.GetChild(i%4).GetChild(1).gameObject.GetComponent<Image>().sprite = sprite;
									break;
								}
							}
							break;
						}
					}
				}
			}
			break;
		case 2:
			{
				for(int i = 8; i < 11; i++)
				{
					for(int j = 0; j < categoriesMappings.Count; j++)
					{
						if(categoriesMappings[j].index == i)
						{
							//Load from list
							for(int k = 0; k < categories.Count; k++)
							{
								if(categories[k].name == categoriesMappings[j].categoryName)
								{
									Sprite sprite = LoadSpriteAt(k, 0);
									// Since 8 % 4 = 0, slots 8–10 land on children 0–2 of group3.
									group3.transform.GetChild(i%4).GetChild(1).gameObject.GetComponent<Image>().sprite = sprite;
									break;
								}
							}
							break;
						}
					}
				}
			}
			break;

		}

	}

	/// <summary>
	/// Turns a mapping index into a position in categories by matching names. It returns 0 when
	/// either the mapping or the category is missing, which selects the first loaded category.
	/// </summary>
	private int MapToCategoryIndex(int ind)
	{
		string cName = string.Empty;
		int index = 0;
		for(int i = 0; i < categoriesMappings.Count; i++)
		{
			if(categoriesMappings[i].index == ind)
			{
				cName = categoriesMappings[i].categoryName;
				break;
			}
		}

		for(int i = 0; i < categories.Count; i++)
		{
			if(categories[i].name == cName)
			{
				index = i;
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Handles a tapped icon, where index is the item's position in the current category or -1 for
	/// "no item". A locked item starts its unlock flow and returns without closing the list.
	/// Otherwise the pick is applied by currentGroup and the list closes.
	/// </summary>
	public void OnItemClick(int index)
	{
		SoundManager.Instance.PlaySound("button");
		//If not noItemIcon 
		if(index != -1)
		{
			int categoryIndex = MapToCategoryIndex(currentGroup);
			for(int i = 0; i < categories.Count; i++)
			{
				if(categories[i].name == categoriesMappings[currentGroup].categoryName)
				{
					categoryIndex = i;
					break;
				}
			}

			// A video-locked item not yet unlocked stores its index and checks whether a reward
			// video is available. An in-app item opens the shop unless inAppItemsUnlocked.
			switch(categories[MapToCategoryIndex(currentGroup)].items[index].lockType)
			{
			case (int)GlobalVariables.LOCK_TYPE.UNLOCKED:
				break;
			case (int)GlobalVariables.LOCK_TYPE.VIDEO_LOCK:
				{
					bool isItemAlreadyUnlockedByVideo = false;
					for(int i = 0; i < GlobalVariables.Instance.listOfItemsUnlockedByVideo.Count; i++)
					{
						if(GlobalVariables.Instance.listOfItemsUnlockedByVideo[i].categoryName == categories[categoryIndex].name && GlobalVariables.Instance.listOfItemsUnlockedByVideo[i].itemIndex == index)
						{
							isItemAlreadyUnlockedByVideo = true;
							break;
						}
					}

					if(ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
						isItemAlreadyUnlockedByVideo = true;

					if(!isItemAlreadyUnlockedByVideo)
					{
						itemIndexToUnlock = index;

						ZenvirixCMS.Instance.IsVideoRewardAvailable(int.Parse("6"));
						return;
					}
				}
				break;
			case (int)GlobalVariables.LOCK_TYPE.IN_APP_PURCHASE:
				if(!inAppItemsUnlocked)
				{
					MenuManager menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
					menuManager.ShowPopUpMenu(menuManager.shop);
					return;
				}
				break;
			}
		}

		// Groups 0–7 are paint masks, 8 is earrings and 9 is necklace; any other group only closes
		// the list.
		switch(currentGroup)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
			{
				if(index != -1)
				{
					// Masks load as a single Texture2D from the item's path; if it is missing, the
					// error is logged and null still becomes currentFaceMask.
					Texture2D temp = Resources.Load("Items/" + categories[MapToCategoryIndex(currentGroup)].name + "/" + categories[MapToCategoryIndex(currentGroup)].items[index].textureName) as Texture2D;
					if(temp == null)
					{
						Debug.LogError("TEX IS NULL!");

					}
					currentFaceMask = temp;
					brushHolder.SetActive(true);
					if(isTutorial)
					{
						tutorialHolder.SetActive(true);
						tutorialHolder.GetComponent<Animator>().Play("MaskApplyTutorial");
						blockInteractionObject.SetActive(true);
					}
				}
				else
				{
					brushHolder.SetActive(false);
					// "No item" hides the brush and resets the paint target to
					// defaultEmptyTexture.
					faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture(defaultEmptyTexture);
				}

				// Runs after both branches, so after "no item" the brush receives whatever
				// currentFaceMask held before.
				brushHolder.transform.GetChild(0).gameObject.GetComponent<BrushController>().brush = currentFaceMask;
				brushHolder.transform.GetChild(0).gameObject.GetComponent<BrushController>().targetDrawTexture = currentFaceMask;
			}
			break;
		case 8:
			{
				//EARING			
				if(index != -1)
				{
					currentEarring = LoadSpriteAt(MapToCategoryIndex(currentGroup), index);
					// Stored in GlobalVariables as "category#texture#localIndex", or as an empty
					// string for "no item"; both ear images show the same sprite.
					GlobalVariables.Instance.earrring = categories[MapToCategoryIndex(currentGroup)].name + "#" +
						categories[MapToCategoryIndex(currentGroup)].items[index].textureName + "#" +
							categories[MapToCategoryIndex(currentGroup)].items[index].localIndex;

					SoundManager.Instance.PlaySound("shout");
				}
				else
				{
					currentEarring = defaultEmptySprite;
					GlobalVariables.Instance.earrring = string.Empty;
				}

				leftEarring.GetComponent<Image>().sprite = currentEarring;
				rightEarring.GetComponent<Image>().sprite = currentEarring;


				brushHolder.SetActive(false);

				// Any accessory pick also deactivates the mask tutorial overlay and the input
				// blocker.
				tutorialHolder.SetActive(false);
				blockInteractionObject.SetActive(false);
			}
			break;
		case 9:
			{
				//NECKLACE
				if(index != -1)
				{
					currentNecklace = LoadSpriteAt(MapToCategoryIndex(currentGroup), index);
					GlobalVariables.Instance.necklace = categories[MapToCategoryIndex(currentGroup)].name + "#" +
						categories[MapToCategoryIndex(currentGroup)].items[index].textureName + "#" +
							categories[MapToCategoryIndex(currentGroup)].items[index].localIndex;
					SoundManager.Instance.PlaySound("shout");
				}
				else
				{
					currentNecklace = defaultEmptySprite;
					GlobalVariables.Instance.necklace = string.Empty;
				}

				necklaceHolder.GetComponent<Image>().sprite = currentNecklace;

				brushHolder.SetActive(false);

				tutorialHolder.SetActive(false);
				blockInteractionObject.SetActive(false);
			}
			break;
		}

		CloseItemHolder();
	}

	/// <summary>
	/// Hides the list. Without the ad-free status it also undoes the custom row layout and shows
	/// native ads again, matching OpenGroup hiding them.
	/// </summary>
	public void CloseItemHolder()
	{
		itemsListHolder.SetActive(false);
		SoundManager.Instance.PlaySound("close");

		if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
		{
			itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<ItemSelectScrollCustomLayout>().UndoLayout();
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowNativeAds();
		}
	}


	/// <summary>
	/// WHEN USER SELECTS NEW TOOL, DISABLE TUTORIAL IF STILL ACTIVE
	/// </summary>
	public void OnToolDeselection()
	{
		// Turns tutorial mode off for the rest of the scene, so later mask picks no longer play
		// the tutorial.
		if(isTutorial)
		{
			isTutorial = false;
			tutorialHolder.SetActive(false);
			blockInteractionObject.SetActive(false);
		}
	}

	public void ToggleMenuButtons()
	{
		SoundManager.Instance.PlaySound("button");
		// activeInHierarchy is also false when a parent is inactive; in that case this call
		// activates menuButtons itself.
		if(menuButtons.activeInHierarchy)
			menuButtons.SetActive(false);
		else
			menuButtons.SetActive(true);
	}

	public void SaveCurrentFaceMask()
	{
		// Copies the paint component's pixels into a new array held by GlobalVariables, so later
		// painting does not change the saved mask and the copy outlives this scene.
		GlobalVariables.Instance.faceMask = new byte[faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().pixels.Length];
		System.Array.Copy(faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().pixels, GlobalVariables.Instance.faceMask, faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().pixels.Length);
	}

}
