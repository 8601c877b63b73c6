/*
 * Runs a dress-up screen. Start parses the itemsDeffinitions text into categories, and SetGroup
 * then fills the two groups of category buttons with preview sprites. OpenGroup rebuilds a
 * scrolling list of item buttons for one category and shows the lock state of each one.
 * OnItemClick checks the item's lock type and loads sprites from Resources under
 * "Items/<category>/<texture>". It hands the sprites to dressUpHolder, writes a
 * "category#texture#localIndex#" string into GlobalVariables, and closes the list. currentGroup
 * records which category the list shows, and currentGroupHolder records which button group is
 * visible. categories must be loaded before SetGroup, OpenGroup or any sprite loader runs, because
 * each of them indexes into it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DressUpSalonConroller : MonoBehaviour
{
    //refferences to different objects and componenets
    public DressUpLogic dressUpHolder;
    public TextAsset itemsDeffinitions;

    //possible categories registered
    public List<Category> categories;
    /// <summary>
    /// Each entry pairs a button index with a category name. OpenGroup and SetGroup search this
    /// list by its index field. OnItemClick and the two unlock callbacks instead read it by list
    /// position, using currentGroup.
    /// </summary>
    public List<CategoryIndex> categoriesMappings; //use index as key and value as categore name- acces categories trough this
    /// <summary>
    /// Clears the hat, sock, shoe, bracelet and bag slots. In the corset and skirt cases of
    /// OnItemClick, comparing the dress sprite against it tells whether a dress is currently worn.
    /// </summary>
    public Sprite defaultEmptySprite;

    //the two groups of buttons
    public GameObject group1;
    public GameObject group2;
    /// <summary>
    /// 0 means group1 is visible and 1 means group2 is visible. OpenNextGroupContainer and
    /// OpenPreviousGroupContainer only move between these two values.
    /// </summary>
    public int currentGroupHolder; //for changing group
    //buttons holders
    public GameObject menuButtons;

    //items spawn system
    public GameObject itemsListHolder;
    /// <summary>
    /// Stays -1 until the first OpenGroup call, then holds the mapping index of the category whose
    /// items fill the list. OpenGroup compares against it to reuse an already built list instead of
    /// rebuilding it.
    /// </summary>
    public int currentGroup = -1;
    public GameObject itemPrefab;
    /// <summary>
    /// Shown as the icon of the first list entry, which OpenGroup always adds before the real
    /// items.
    /// </summary>
    public Sprite noItemSprite; //used to specift no item is wanted
    /// <summary>
    /// Holds the last sprite loaded by the dress case of OnItemClick. The two hair fields below
    /// hold the last pair loaded by the hair case.
    /// </summary>
    public Sprite dress;
    public Sprite backHair;
    public Sprite frontHair;

    //dialogs
    public GameObject leaveSceneDialog;
    public GameObject listNativeAd;

    //store
    public bool inAppItemsUnlocked = false;

    //reset
    public string usedDress;
    public string usedhat;
    public string usedNecklace;

    //go to other scene
    public GameObject goToPreviousSceneDialog;

    //video item unlock<- itemIndexToUnlock is used to specify which item will be unlocked
    public int itemIndexToUnlock = -1;

    void Awake()
    {

    }

    void Start()
    {
        // These are captured before anything on the screen can change them.
        usedDress = GlobalVariables.Instance.dress;
        usedhat = GlobalVariables.Instance.hat;
        usedNecklace = GlobalVariables.Instance.necklace;
        // When either flag is set, LoadItemsDeffinitions forces every item's lockType to 0 and
        // OpenGroup shows no in-app lock icons.
        if (ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            inAppItemsUnlocked = true;
        }

        // The list is rebuilt empty here because LoadItemsDeffinitions only appends to it.
        categories = new List<Category>();
        List<string> categoryWantedTypesNames = new List<string>();
        // The parse is restricted to the category names used by the mappings, so categories of the
        // text asset that no button refers to are skipped.
        for (int i = 0; i < categoriesMappings.Count; i++)
        {
            categoryWantedTypesNames.Add(categoriesMappings[i].categoryName);
        }
        LoadItemsDeffinitions(categoryWantedTypesNames);
        // SetGroup loads sprites through categories, so it has to run after the definitions are
        // parsed.
        SetGroup(0);
        // Invoke calls the method by name after 0.1 seconds, so renaming ChangeAnchor breaks this
        // call without any compile error.
        Invoke("ChangeAnchor", 0.1f);
    }

    public void ChangeAnchor()
    {
        // hasProducts becomes true when either the remove-ads flag or the special flag is set.
        bool hasProducts = false;
        if (ZenvirixAndroidInApps.STATUS_REMOVEADS || ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            hasProducts = true;
        }

        float width = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.width;
        float height = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.height;

        // The parent of the item list is stretched to the full canvas size before the list itself
        // is sized.
        itemsListHolder.GetComponent<RectTransform>().parent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

        // With products, the list fills the whole canvas at the origin. Otherwise it keeps the
        // full width but only 88% of the height; for example, a 1080x1920 canvas gives a list of
        // 1080x1689.6.
        if (hasProducts)
        {
            itemsListHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            itemsListHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        else
        {
            itemsListHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height * 0.88F);
        }

        // The first child keeps its width, and its height becomes 89% of the list height just set.
        // Continuing the example, 1689.6 times 0.89 gives 1503.744.
        itemsListHolder.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(itemsListHolder.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>().sizeDelta.x, itemsListHolder.GetComponent<RectTransform>().sizeDelta.y * 0.89F);

        GameObject.Find("Canvas/PopUps").GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

        // With products, the top offset of the dress-up interface is set to -30, moving its upper
        // edge 30 units down from the top anchor.
        if (hasProducts)
        {
            GameObject originalContent = GameObject.Find("Canvas/MenuHolder/AnimationHolder/DressUpInterface");
            originalContent.GetComponent<RectTransform>().offsetMax = new Vector2(originalContent.GetComponent<RectTransform>().offsetMax.x, -30F);
        }
    }

    public void Reset()
    {
        SoundManager.Instance.PlaySound("button");
        // Goes back to the first button group and refreshes its previews, the same state that
        // Start leaves the screen in.
        group2.SetActive(false);
        group1.SetActive(true);
        currentGroupHolder = 0;
        SetGroup(0);
        GlobalVariables.Instance.ResetGirlSettings();
        // These three restores come after ResetGirlSettings, so whatever that call sets, these
        // fields end up with the values captured in Start.
        GlobalVariables.Instance.dress = usedDress;
        GlobalVariables.Instance.hat = usedhat;
        GlobalVariables.Instance.necklace = usedNecklace;

        // The girl object is found by a fixed hierarchy path, and SetGirlClothes re-applies the
        // stored settings to it.
        GameObject.Find("Canvas/MainMenu/AnimationHolder/PrincessFinalDressUp").GetComponent<GirlSkinController>().SetGirlClothes();   //refresh results  
    }

    public void UnlockItems()
    {

    }

    public void HomeButtonClick()
    {
        // The message text is reached through a fixed chain of child indices, so the dialog prefab
        // must keep that exact hierarchy.
        leaveSceneDialog.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = "Are you sure you want to go back to main menu? Current progress will be erased.";
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(leaveSceneDialog);
    }
    /// <summary>
    /// Returns two sprites taken from the same slot. Element 0 comes from the textureName sheet and
    /// element 1 from the splitTextureName sheet. The slot is itemIndex, or localIndex when
    /// isFromSprite is true; for example, localIndex 3 takes element 3 of both sheets.
    /// </summary>
    public List<Sprite> LoadSpiltSpriteAt(int categoryIndex, int itemIndex)
    {
        List<Sprite> results = new List<Sprite>();
        Sprite[] resources = Resources.LoadAll<Sprite>("Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName); //getting texture
        Sprite[] resourcesSplit = Resources.LoadAll<Sprite>("Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].splitTextureName); //getting texture 
        // An empty sheet is only logged here. The indexing below then throws
        // IndexOutOfRangeException.
        if (resources.Length == 0)
        {
            Debug.Log("NULL: " + "Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName);
        }
        int selector = itemIndex;
        if (categories[categoryIndex].items[itemIndex].isFromSprite)
        {
            selector = categories[categoryIndex].items[itemIndex].localIndex;
        }
        results.Add(resources[selector]);
        results.Add(resourcesSplit[selector]);

        return results;
    }
    /// <summary>
    /// Loads every sprite of the item's sheet and returns the one at localIndex when isFromSprite
    /// is true. Otherwise it returns the one at itemIndex itself.
    /// </summary>
    public Sprite LoadSpriteAt(int categoryIndex, int itemIndex)
    {
        Sprite mirror = null;
        Sprite[] resources = Resources.LoadAll<Sprite>("Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName); //getting texture

        if (resources.Length == 0)
        {
            Debug.Log("NULL: " + "Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName);
        }
        int selector = itemIndex;
        if (categories[categoryIndex].items[itemIndex].isFromSprite)
        {
            selector = categories[categoryIndex].items[itemIndex].localIndex;
        }
        mirror = resources[selector];
        if (mirror == null)
        {
            Debug.Log("NO SPRITE FOUND!");
        }
        return mirror;
    }

    /// <summary>
    /// Uses the same slot rule as LoadSpriteAt but returns the next element of the sheet. For
    /// example, localIndex 2 returns element 3. OnItemClick uses it for the right sock and the
    /// right shoe.
    /// </summary>
    public Sprite LoadSymetricSpriteAt(int categoryIndex, int itemIndex)
    {
        Sprite mirror = null;
        Sprite[] resources = Resources.LoadAll<Sprite>("Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName); //getting texture

        if (resources.Length == 0)
        {
            Debug.Log("NULL: " + "Items/" + categories[categoryIndex].name + "/" + categories[categoryIndex].items[itemIndex].textureName);
        }
        int selector = itemIndex;
        if (categories[categoryIndex].items[itemIndex].isFromSprite)
        {
            selector = categories[categoryIndex].items[itemIndex].localIndex;
        }
        mirror = resources[selector + 1];
        if (mirror == null)
        {
            Debug.Log("NO SPRITE FOUND!");
        }
        return mirror;
    }

    /// <summary>
    /// Looks the category up by name instead of by position. When no category has that name, cindex
    /// stays 0 and the first category's item list is used, while the load path still uses the given
    /// name.
    /// </summary>
    public Sprite LoadSpriteAt(string categoryName, int itemIndex)
    {
        Sprite mirror = null;
        int cindex = 0;
        for (int i = 0; i < categories.Count; i++)
        {
            if (categories[i].name == categoryName)
            {
                cindex = i;
                break;
            }
        }

        Sprite[] resources = Resources.LoadAll<Sprite>("Items/" + categoryName + "/" + categories[cindex].items[itemIndex].textureName); //getting texture

        int selector = itemIndex;
        if (categories[cindex].items[itemIndex].isFromSprite)
        {
            selector = categories[cindex].items[itemIndex].localIndex;
        }
        mirror = resources[selector];
        if (mirror == null)
        {
            Debug.Log("NO SPRITE FOUND!");
        }
        return mirror;
    }
    /// <summary>
    /// Header lines contain '%', and the category name is the text between the first two '%' signs;
    /// for example, "%Hat%" gives "Hat". Item lines are separated by '#' in this order: name,
    /// index, textureName, lockType, isFrontMask, isFromSprite, then optionally localIndex,
    /// isSymmetricPair, isSplitPair and splitTextureName. A line containing "//" anywhere is
    /// skipped entirely.
    /// </summary>
    public void LoadItemsDeffinitions(List<string> wantedCategories)
    {
        string[] lines = itemsDeffinitions.text.Split('\n');
        int index = 0;
        // Once a header names an unwanted category, skip stays true, and every item line is
        // ignored until the next header.
        bool skip = false;
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Contains("//") || string.IsNullOrEmpty(lines[i]))
                continue; //disregard comments
            if (lines[i].Contains("%"))
            {
                string ctName = lines[i].Split('%')[1];

                // A null filter accepts every category.
                if (wantedCategories == null)
                {
                    skip = false;
                }
                else
                {
                    if (!wantedCategories.Contains(ctName))
                    {
                        skip = true;
                        continue;
                    }
                    else
                    {
                        skip = false;
                    }
                }

                // index is set to the position of an existing category with this name. When none
                // matches, index equals Count, which is exactly where the new category is
                // appended, so later items land in it. A repeated header therefore appends its
                // items to the earlier category.
                if (categories.Count > 0)
                {
                    index = 0;
                    for (int j = 0; j < categories.Count; j++)
                    {
                        if (categories[j].name == ctName)
                        {
                            break;
                        }
                        index++;
                    }

                    if (index == categories.Count)
                    {
                        Category ct = new Category();
                        ct.name = ctName;
                        ct.items = new List<Item>();
                        categories.Add(ct);
                        // The lock configuration is loaded as each new category is created. The
                        // item lines that follow read itemsLockStatuses, which this call is
                        // expected to fill.
                        GlobalVariables.Instance.LoadItemsLockConfiguration(ctName);
                    }
                }
                else
                {
                    Category ct = new Category();
                    ct.name = ctName;
                    ct.items = new List<Item>();
                    categories.Add(ct);
                    GlobalVariables.Instance.LoadItemsLockConfiguration(ctName);
                }
            }
            else
            {
                if (skip || string.IsNullOrEmpty(lines[i]))
                    continue;
                // The first six fields are parsed unconditionally, so an item line with fewer than
                // six '#'-separated fields throws.
                string[] data = lines[i].Split('#');

                Item parsedItem = new Item();
                parsedItem.name = data[0];
                parsedItem.index = int.Parse(data[1]);
                parsedItem.textureName = data[2];
                parsedItem.lockType = int.Parse(data[3]);
                parsedItem.isFrontMask = bool.Parse(data[4]);
                parsedItem.isFromSprite = bool.Parse(data[5]);
                if (parsedItem.isFromSprite)
                {

                    // With 7 fields only localIndex is read, with 8 isSymmetricPair is added, and
                    // with 9 or more isSplitPair is read too. A split pair clears isSymmetricPair
                    // and also needs a tenth field for splitTextureName.
                    if (data.Length >= 7)
                    {
                        parsedItem.localIndex = int.Parse(data[6]);
                    }
                    if (data.Length >= 8)
                    {
                        if (data.Length >= 9)
                        {
                            parsedItem.isSymmetricPair = bool.Parse(data[7]);
                            parsedItem.isSplitPair = bool.Parse(data[8]);
                            if (parsedItem.isSplitPair)
                            {
                                parsedItem.isSymmetricPair = false;
                                parsedItem.splitTextureName = data[9];
                            }
                        }
                        else
                        {
                            parsedItem.isSymmetricPair = bool.Parse(data[7]);
                        }
                    }
                }


                // The lockType read from the file is always replaced. The new value is
                // itemsLockStatuses at this item's index field (for example, index 4 reads element
                // 4), or 0 when that list is empty.
                if (GlobalVariables.Instance.itemsLockStatuses.Count > 0)
                {
                    parsedItem.lockType = GlobalVariables.Instance.itemsLockStatuses[parsedItem.index];
                }
                else
                {
                    parsedItem.lockType = 0;
                }

                // An unlocked purchase overrides every stored lock status.
                if (inAppItemsUnlocked)
                {
                    parsedItem.lockType = 0;
                }

                // The item goes to the category of the most recent header line.
                categories[index].items.Add(parsedItem);
            }


        }
    }

    //function for in-app purchases
    public void OnUnlockItemsBought()
    {        
        // The flag alone is enough for lists built later, because OpenGroup checks it for lockType
        // 2. The rest of this method only updates the list that is currently open.
        inAppItemsUnlocked = true;
        if (itemsListHolder.activeInHierarchy)
        {
            int catId = 0;
            for (int i = 0; i < categories.Count; i++)
            {
                if (categories[i].name == categoriesMappings[currentGroup].categoryName)
                {
                    catId = i;
                    break;
                }
            }

            // Starts at child 1, so the no-item entry at child 0 is not touched. Ad placeholders
            // are clones of the same prefab, which is why the null check on ItemController is
            // there.
            for (int y = 0; y < itemsListHolder.transform.GetChild(0).GetChild(0).childCount - 1; y++)
            {
                if (itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(y + 1).gameObject.GetComponent<ItemController>() != null)
                {
                    itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(y + 1).gameObject.GetComponent<ItemController>().lockIcon.SetActive(false);
                }
            }
        }
    }

    //function for video rewards
    public void OnUnlockItemVideo()
    {
        // Nothing happens unless the list is visible, and that includes recording the unlock.
        if (itemsListHolder.activeInHierarchy)
        {
            int catId = 0;
            for (int i = 0; i < categories.Count; i++)
            {
                if (categories[i].name == categoriesMappings[currentGroup].categoryName)
                {
                    catId = i;
                    break;
                }
            }
            // Records the unlock under the category name and the index stored by OnItemClick.
            // OpenGroup and OnItemClick later look this record up in listOfItemsUnlockedByVideo.
            GlobalVariables.Instance.UnlockVideoItem(categories[catId].name, itemIndexToUnlock);
            // Starting at 1 skips the no-item entry. Only the first entry whose index matches has
            // its lock hidden.
            for (int y = 1; y < itemsListHolder.transform.GetChild(0).GetChild(0).childCount; y++)
            {
                if (itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(y).gameObject.GetComponent<ItemController>().index == itemIndexToUnlock)
                {
                    itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(y).gameObject.GetComponent<ItemController>().lockIcon.SetActive(false);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// index is the ItemController.index of the clicked entry. It is -1 for the no-item entry,
    /// except in the Hair category, where the no-item entry carries 0 and so puts on item 0. The
    /// value is also used as a position in the category's items list.
    /// </summary>
    public void OnItemClick(int index)
    {
        SoundManager.Instance.PlaySound("button");

        int catId = 0;
        if (index != -1)
        {
            for (int i = 0; i < categories.Count; i++)
            {
                if (categories[i].name == categoriesMappings[currentGroup].categoryName)
                {
                    catId = i;
                    break;
                }
            }
            // Lock checks only apply to real items. A locked item returns before the equip switch,
            // so nothing is put on and the list stays open.
            switch (categories[catId].items[index].lockType)
            {
                case 0://unlocked
                    break;
                case 1://rewardvideo
                    bool hasBeenAlreadyUnlocked = false;
                    // A video item counts as unlocked when an entry with the same category name
                    // and item index is in the global list, or when the unlock-all or special flag
                    // is set.
                    for (int i = 0; i < GlobalVariables.Instance.listOfItemsUnlockedByVideo.Count; i++)
                    {
                        if (GlobalVariables.Instance.listOfItemsUnlockedByVideo[i].categoryName == categories[catId].name && GlobalVariables.Instance.listOfItemsUnlockedByVideo[i].itemIndex == index)
                        {
                            hasBeenAlreadyUnlocked = true;
                            break;
                        }
                    }

                    if (ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
                    {
                        hasBeenAlreadyUnlocked = true;
                    }

                    if (hasBeenAlreadyUnlocked == false)
                    {
                        // The index is stored so that OnUnlockItemVideo knows which item to unlock
                        // when the reward callback arrives.
                        itemIndexToUnlock = index;
                        ZenvirixCMS.Instance.IsVideoRewardAvailable(int.Parse("6"));
                        return;
                    }
                    break;
                case 2://in-app
                    // While in-app items are still locked, the click opens the shop popup instead
                    // of equipping the item.
                    if (!inAppItemsUnlocked)
                    {
                        MenuManager mgr = GameObject.Find("Canvas").GetComponent<MenuManager>();
                        mgr.ShowPopUpMenu(mgr.shop);
                        return;
                    }
                    break;
            }
        }

        // The cases follow the mapping index of the open category. Every real item stores a string
        // built as category#texture#localIndex#; for example, category "Hat", texture "hats" and
        // localIndex 2 give "Hat#hats#2#".
        switch (currentGroup)
        {
            case 0://hair
                if (index != -1)
                {
                    // Hair comes as a split pair, with the front from textureName and the back
                    // from splitTextureName at the same local index. The two stored strings differ
                    // only in which texture name they carry.
                    List<Sprite> hairSets = LoadSpiltSpriteAt(catId, index);
                    frontHair = hairSets[0];
                    backHair = hairSets[1];
                    dressUpHolder.ChangeBackHair(backHair);
                    dressUpHolder.ChangeFrontHair(frontHair);
                    GlobalVariables.Instance.frontHair = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#"; 
                      GlobalVariables.Instance.backHair = categories[catId].name + "#" + categories[catId].items[index].splitTextureName + "#" + categories[catId].items[index].localIndex.ToString() + "#"; 
                    SoundManager.Instance.PlaySound("shout");
                }
                else
                {
                    GlobalVariables.Instance.frontHair = string.Empty;
                    GlobalVariables.Instance.backHair = string.Empty;
                }
                break;
            case 1://hat
                if (index != -1)
                {
                    Sprite hat = LoadSpriteAt(catId, index);
                       GlobalVariables.Instance.hat = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                    dressUpHolder.ChangeHat(hat);
                }
                else
                {

                    GlobalVariables.Instance.hat = string.Empty;
                    dressUpHolder.ChangeHat(defaultEmptySprite);
                }
                break;
            case 2://corset
                if (index != -1)
                {
                    Sprite corsetSprite = LoadSpriteAt(catId, index);
                    GlobalVariables.Instance.corrset = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                    Debug.Log("category index " + catId);
                    // When a dress is on, picking a corset puts on item 0 of the category at
                    // position 5 of the categories list as the skirt, so that the outfit has a
                    // lower half once the dress is removed.
                    if (dressUpHolder.Character.dress.sprite != defaultEmptySprite)
                    {
                        dressUpHolder.ChangePants(LoadSpriteAt(5, 0));
                        GlobalVariables.Instance.skirt = categories[5].name + "#" + categories[5].items[0].textureName + "#" + categories[5].items[0].localIndex.ToString() + "#";
                    }
                    // The dress sprite and its stored string are cleared before the corset is
                    // applied.
                    dressUpHolder.Character.dress.sprite = defaultEmptySprite;
                    GlobalVariables.Instance.dress = string.Empty;

                    dressUpHolder.ChangeCorset(corsetSprite);
                }
                break;
            case 3:// skirt 
                if (index != -1)
                {
                    Sprite skirtSprite = LoadSpriteAt(catId, index);
                    GlobalVariables.Instance.skirt = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                    Debug.Log("category index " + catId);
                    // This mirrors the corset case: with a dress on, item 0 of the category at
                    // position 7 of categories is put on as the corset.
                    if (dressUpHolder.Character.dress.sprite != defaultEmptySprite)
                    {
                        GlobalVariables.Instance.corrset = categories[7].name + "#" + categories[7].items[0].textureName + "#" + categories[7].items[0].localIndex.ToString() + "#";

                        dressUpHolder.ChangeCorset(LoadSpriteAt(7, 0));
                    }
                    dressUpHolder.Character.dress.sprite = defaultEmptySprite;
                    GlobalVariables.Instance.dress = string.Empty;

                    dressUpHolder.ChangePants(skirtSprite);
                }
                break;
            case 4:// dress
                if (index != -1)
                {
                    // The sprite is loaded through the name-based overload, while the stored
                    // string uses catId, which was found through the same mapping name.
                    dress = LoadSpriteAt(categoriesMappings[currentGroup].categoryName, index);
                    GlobalVariables.Instance.dress = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                    // A dress replaces both the corset and the skirt, so both sprites and both
                    // stored strings are cleared.
                    dressUpHolder.Character.corset.sprite = defaultEmptySprite;
                    dressUpHolder.Character.pants.sprite = defaultEmptySprite;
                    GlobalVariables.Instance.skirt = string.Empty;
                    GlobalVariables.Instance.corrset = string.Empty;
                    dressUpHolder.ChangeDress(dress);
                }
                break;
            case 5:// sock
                Sprite sock = null, sockM = null;
                if (index != -1)
                {
                    // The left sprite comes from the item's slot and the right one from the next
                    // slot of the same sheet. Choosing the no-item entry sets both sides to the
                    // empty sprite.
                    sock = LoadSpriteAt(catId, index);
                    sockM = LoadSymetricSpriteAt(catId, index);
                    GlobalVariables.Instance.sock = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                }
                else
                {
                    sock = defaultEmptySprite;
                    sockM = defaultEmptySprite;
                    GlobalVariables.Instance.sock = string.Empty;
                }
                dressUpHolder.ChangeSockLeft(sock);
                dressUpHolder.ChangeSockRight(sockM);

                break;
            case 6:// shoes
                Sprite shoe = null, shoeM = null;
                if (index != -1)
                {
                    // Shoes follow the same left and right pattern as socks.
                    shoe = LoadSpriteAt(catId, index);
                    shoeM = LoadSymetricSpriteAt(catId, index);
                    GlobalVariables.Instance.shoe = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                }
                else
                {
                    shoe = defaultEmptySprite;
                    shoeM = defaultEmptySprite;
                    GlobalVariables.Instance.shoe = string.Empty;
                }
                dressUpHolder.ChangeLeftShoe(shoe);
                dressUpHolder.ChangeRightShoe(shoeM);
                break;
            case 7: //bracelets                
                Sprite bracelet = null;
                if (index != -1)
                {
                    bracelet = LoadSpriteAt(catId, index);
                    GlobalVariables.Instance.bracelet = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                }
                else
                {
                    bracelet = defaultEmptySprite;
                    GlobalVariables.Instance.bracelet = string.Empty;
                }
                dressUpHolder.ChangeBracelet(bracelet);
                break;
            case 8://bag
                Sprite bag = null;
                if (index != -1)
                {
                    bag = LoadSpriteAt(catId, index);
                    GlobalVariables.Instance.bag = categories[catId].name + "#" + categories[catId].items[index].textureName + "#" + categories[catId].items[index].localIndex.ToString() + "#";
                    SoundManager.Instance.PlaySound("shout");
                }
                else
                {
                    bag = defaultEmptySprite;
                    GlobalVariables.Instance.bag = string.Empty;
                }
                dressUpHolder.ChangeBag(bag);
                break;
        }
        // Reached after every equip or removal, but not after the early returns for locked items.
        CloseItemHolder();
    }

    public void OpenNextGroupContainer()
    {
        SoundManager.Instance.PlaySound("button");
        // Inside this branch the first switch always takes case 0 and the second always takes case
        // 1. Together they hide group1, show group2 and fill group2's previews.
        if (currentGroupHolder == 0)
        {
            //hide old one
            switch (currentGroupHolder)
            {
                case 0:
                    group1.SetActive(false);
                    break;
                case 1:
                    group2.SetActive(false);
                    break;
            }

            currentGroupHolder++;
            switch (currentGroupHolder)
            {
                case 0:
                    group1.SetActive(true);
                    break;
                case 1:
                    group2.SetActive(true);
                    break;
            }
            SetGroup(currentGroupHolder);
        }
        else if (currentGroupHolder == 1)
        {
            //go to final scene
            if (!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
            {
                // The interstitial is requested only when neither the remove-ads flag nor the
                // special flag is set.
                ZenvirixCMS.Instance.ShowInterstitial(ZenvirixAdType.ADTYPE_INTERSTITIAL);
            }
            // The target scene is handed over through a static field before the preload scene is
            // loaded.
            PreloadScript.nextScene = "FinalScreen";
            Application.LoadLevel("PreloadScene");
        }
    }
	public void OpenPreviousGroupContainer()
    {
        SoundManager.Instance.PlaySound("button");
        // This is the reverse of OpenNextGroupContainer: it hides group2, shows group1 and
        // refreshes group1's previews.
        if (currentGroupHolder == 1)
        {
            //hide old one
            switch (currentGroupHolder)
            {
                case 0:
                    group1.SetActive(false);
                    break;
                case 1:
                    group2.SetActive(false);
                    break;
            }

            currentGroupHolder--;
            switch (currentGroupHolder)
            {
                case 0:
                    group1.SetActive(true);
                    break;
                case 1:
                    group2.SetActive(true);
                    break;
            }
            SetGroup(currentGroupHolder);
        }
        else
        {
            //go to previous scene 
            goToPreviousSceneDialog.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = "Are you sure you want to go back the the previous salon? Current progress will be erased.";
            // From the first group, the method only asks for confirmation through a dialog, whose
            // text is reached by the same fixed child path as in HomeButtonClick.
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(goToPreviousSceneDialog);
        }
    }

    public void ToggleMenuButtons()
    {
        SoundManager.Instance.PlaySound("button");
        // activeInHierarchy is also false when a parent object is inactive. In that case this sets
        // menuButtons active even if the object itself was already active.
        if (menuButtons.activeInHierarchy)
        {
            menuButtons.SetActive(false);
        }
        else
        {
            menuButtons.SetActive(true);
        }
    }

    //set's the group
    public void SetGroup(int index)
    {
        // Group 0 fills buttons 0 to 3 of group1, and group 1 fills mapping indices 4 to 9 into
        // group2 children 0 to 5. Each button shows item 0 of its category on child 1. A mapping
        // index with no matching entry leaves that button unchanged.
        switch (index)
        {
            case 0:
                for (int j = 0; j < 4; j++)
                {                 
                    for (int i = 0; i < categoriesMappings.Count; i++)
                    {
                        if (categoriesMappings[i].index == j)
                        {                           
                            for (int k = 0; k < categories.Count; k++)
                            {
                                if (categories[k].name == categoriesMappings[i].categoryName)
                                {
                                   
                                    Sprite spite = LoadSpriteAt(k, 0);
                                    group1.transform.GetChild(j).GetChild(1).gameObject.GetComponent<Image>().sprite = spite;
                                    // A Hair button shows the back hair on child 1 and the front
                                    // hair on child 2. The back hair is taken at item j, so Hair
                                    // mapped to button 2 previews the back hair of item 2.
                                    if (categoriesMappings[i].categoryName == "Hair")
                                    {
                                        group1.transform.GetChild(j).GetChild(1).gameObject.GetComponent<Image>().sprite = LoadSpiltSpriteAt(k, j)[1];
                                        group1.transform.GetChild(j).GetChild(2).gameObject.GetComponent<Image>().sprite = spite;
                                    }

                                    break;
                                }
                            }
                            break;
                        }
                    }

                }
                break;
            case 1:
                for (int j = 4; j < 10; j++)
                {
                    for (int i = 0; i < categoriesMappings.Count; i++)
                    {
                        if (categoriesMappings[i].index == j)
                        {
                            for (int k = 0; k < categories.Count; k++)
                            {
                                if (categories[k].name == categoriesMappings[i].categoryName)
                                {
                                    Sprite spite = LoadSpriteAt(k, 0);
                                    group2.transform.GetChild(j - 4).GetChild(1).gameObject.GetComponent<Image>().sprite = spite;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }

                break;
        }
    }

    public void OpenGroup(int index)
    {

        SoundManager.Instance.PlaySound("button");
        // Reopening the category that is already shown reuses the existing list when it has any
        // children, instead of rebuilding it.
        if (currentGroup == index)
        {
            if (itemsListHolder.transform.GetChild(0).GetChild(0).childCount > 0)
            {
                //just show the holder

                itemsListHolder.SetActive(true);
                // The content moves down by half of childCount times 210, relative to its current
                // position. For example, 12 entries move it down by 1260 units.
                itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition = new Vector3(itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y - (itemsListHolder.transform.GetChild(0).GetChild(0).childCount * 210f) / 2, 0);
                if (!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
                {
                    GameObject.Find("Canvas").GetComponent<MenuManager>().HideJustNativeAds();
                }
                // With unlock-all or special, every reused entry hides its lock icon. This
                // includes the no-item entry and the ad placeholders.
                if (ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
                {
                    for (int i = 0; i < itemsListHolder.transform.GetChild(0).GetChild(0).childCount; i++)
                    {
                        itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.GetComponent<ItemController>().lockIcon.SetActive(false);
                    }
                }
                return;
            }
        }
        currentGroup = index;
        //remove previous items
        for (int i = 0; i < itemsListHolder.transform.GetChild(0).GetChild(0).childCount; i++)
        {
            // Destroy only takes effect at the end of the frame. DetachChildren below makes
            // childCount drop to zero at once, so the new entries are counted alone.
            Destroy(itemsListHolder.transform.GetChild(0).GetChild(0).GetChild(i).gameObject);
        }
        itemsListHolder.transform.GetChild(0).GetChild(0).DetachChildren();

        //search index mapping
        string itemTypeName = string.Empty;
        // When no mapping has this index, itemTypeName stays empty and the list holds only the
        // no-item entry.
        for (int i = 0; i < categoriesMappings.Count; i++)
        {
            if (categoriesMappings[i].index == index)
            {
                itemTypeName = categoriesMappings[i].categoryName;
                break;
            }
        }

        //add no item
        GameObject noitem = (GameObject)Instantiate(itemPrefab, itemsListHolder.transform.position, Quaternion.identity);
        // The no-item entry is always child 0. The unlock callbacks rely on this when they start
        // their loops at child 1.
        noitem.transform.SetParent(itemsListHolder.transform.GetChild(0).GetChild(0));
        noitem.GetComponent<RectTransform>().localScale = Vector3.one;


        if (itemTypeName == "Hair")
        {
            noitem.GetComponent<ItemController>().index = 0; //because the part0 is actually the real front hair
        }
        else
        {
            noitem.GetComponent<ItemController>().index = -1;
        }

        noitem.GetComponent<ItemController>().contentIcon.GetComponent<Image>().sprite = noItemSprite;
        noitem.GetComponent<ItemController>().sceneController = gameObject;
        noitem.GetComponent<ItemController>().lockIcon.SetActive(false);

        //spawn items & set thier texture
        for (int i = 0; i < categories.Count; i++)
        {
            if (categories[i].name == itemTypeName)
            {
                for (int j = 0; j < categories[i].items.Count; j++)
                {
                    // When the ad flags are off and the category has at least six items, six
                    // invisible copies of the prefab are inserted before the sixth item. Their
                    // images and button are disabled, and the first and fourth copies are handed
                    // to the layout as row markers.
                    if (j == 5 && !ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
                    {
                        Transform parentContent = itemsListHolder.transform.GetChild(0).GetChild(0);

                        for (int oi = 0; oi < 6; oi++)
                        {
                            GameObject nativeAd = (GameObject)Instantiate(itemPrefab, itemsListHolder.transform.position, Quaternion.identity);
                            nativeAd.transform.SetParent(parentContent);
                            nativeAd.GetComponent<Image>().enabled = false;
                            nativeAd.GetComponent<Button>().enabled = false;
                            for (int p = 0; p < nativeAd.transform.childCount; p++)
                            {
                                if (nativeAd.transform.GetChild(p).gameObject.GetComponent<Image>() != null)
                                {
                                    nativeAd.transform.GetChild(p).gameObject.GetComponent<Image>().enabled = false;
                                }
                            }


                            nativeAd.GetComponent<RectTransform>().localScale = Vector3.one;
                            if (oi == 0)
                            {
                                parentContent.gameObject.GetComponent<ItemSelectScrollCustomLayout>().firstRowObject = nativeAd;
                            }
                            if (oi == 3)
                            {
                                parentContent.gameObject.GetComponent<ItemSelectScrollCustomLayout>().secondRowObject = nativeAd;
                            }
                        }
                    }

                    GameObject item = (GameObject)Instantiate(itemPrefab, itemsListHolder.transform.position, Quaternion.identity);
                    item.transform.SetParent(itemsListHolder.transform.GetChild(0).GetChild(0));
                    item.GetComponent<RectTransform>().localScale = Vector3.one;
                    // The entry carries the Item.index parsed from the file, which OnItemClick
                    // later receives. The icon, however, is loaded by position j.
                    item.GetComponent<ItemController>().index = categories[i].items[j].index;
                    item.GetComponent<ItemController>().contentIcon.GetComponent<Image>().sprite = LoadSpriteAt(itemTypeName, j);
                    item.GetComponent<ItemController>().sceneController = gameObject;
                    item.GetComponent<ItemController>().secondaryContentIcon.enabled = false;
                    item.GetComponent<ItemController>().secondaryContentIcon.gameObject.SetActive(false);
                    if (itemTypeName == "Hair")//because hairs are split
                    {
                        // Hair entries also show the back hair from the split sheet on the
                        // secondary icon.
                        item.GetComponent<ItemController>().secondaryContentIcon.enabled = true;
                        item.GetComponent<ItemController>().secondaryContentIcon.sprite = LoadSpiltSpriteAt(i, j)[1];
                        item.GetComponent<ItemController>().secondaryContentIcon.gameObject.SetActive(true);
                    }


                    switch (categories[i].items[j].lockType)
                    {
                        case 0://unlocked
                            item.GetComponent<ItemController>().lockIcon.SetActive(false);
                            break;
                        case 1://rewardvideo
                            bool hasBeenAlreadyUnlocked = false;
                            // The video unlock lookup here matches on the category name and the
                            // position j. OnItemClick matches on the index value it receives.
                            for (int k = 0; k < GlobalVariables.Instance.listOfItemsUnlockedByVideo.Count; k++)
                            {
                                if (GlobalVariables.Instance.listOfItemsUnlockedByVideo[k].categoryName == itemTypeName && GlobalVariables.Instance.listOfItemsUnlockedByVideo[k].itemIndex == j)
                                {
                                    hasBeenAlreadyUnlocked = true;
                                    break;
                                }
                            }

                            if (ZenvirixAndroidInApps.STATUS_UNLOCKALL || ZenvirixAndroidInApps.STATUS_SPECIAL)
                            {
                                hasBeenAlreadyUnlocked = true;
                            }

                            if (hasBeenAlreadyUnlocked == false)
                            {
                                item.GetComponent<ItemController>().lockIcon.SetActive(true);
                                item.GetComponent<ItemController>().lockIcon.GetComponent<Image>().sprite = item.GetComponent<ItemController>().watchWideoIcon;
                            }
                            else
                            {
                                item.GetComponent<ItemController>().lockIcon.SetActive(false);
                            }
                            break;
                        case 2://in-app
                            // In-app items show the buy icon until inAppItemsUnlocked is set.
                            if (!inAppItemsUnlocked)
                            {
                                item.GetComponent<ItemController>().lockIcon.SetActive(true);
                                item.GetComponent<ItemController>().lockIcon.GetComponent<Image>().sprite = item.GetComponent<ItemController>().buyInAppIcon;
                            }
                            else
                            {
                                item.GetComponent<ItemController>().lockIcon.SetActive(false);
                            }
                            break;
                        // Any lockType other than 0, 1 or 2 is shown as unlocked.
                        default:
                            item.GetComponent<ItemController>().lockIcon.SetActive(false);
                            break;
                    }
                }
                break;
            }
        }
        //show holder
        itemsListHolder.SetActive(true);
        // After a rebuild the content is shifted by the same rule as when a list is reused, using
        // the new child count.
        itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition = new Vector3(itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y - (itemsListHolder.transform.GetChild(0).GetChild(0).childCount * 210f) / 2, 0);

        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            GameObject.Find("Canvas").GetComponent<MenuManager>().HideJustNativeAds();
        }
    }

    public void CloseItemHolder()
    {
        SoundManager.Instance.PlaySound("close");
        itemsListHolder.SetActive(false);
        // Without remove-ads or special, closing the list undoes the custom layout and shows the
        // native ads again. OpenGroup hid them when it opened the list.
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
        {
            itemsListHolder.transform.GetChild(0).GetChild(0).gameObject.GetComponent<ItemSelectScrollCustomLayout>().UndoLayout();
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowNativeAds();
        }
    }
}
