using System.Collections.Generic;

//
// A category of items, as ItemsDefinitions.txt lists them.
//
[System.Serializable]
public class Category
{
	public string name;
	public List<Item> items;
}

//
// An item line of ItemsDefinitions.txt: name#index#texture#lockType#isFrontMask#isFromSprite#localIndex#isSymmetricPair#isSplitPair#splitTexture
//
[System.Serializable]
public class Item
{
	public string name;
	public int index;
	public string textureName;
	public int lockType;
	public bool isFrontMask;
	public bool isFromSprite;
	public int localIndex;
	public bool isSymmetricPair;
	public bool isSplitPair;
	public string splitTextureName;
}

//
// Which category a group button opens.
//
[System.Serializable]
public class CategoryIndex
{
	public string categoryName;
	public int index;
}

//
// Textures of a category that a salon leaves out.
//
[System.Serializable]
public class ExcludeItems
{
	public string categoryName;
	public List<string> textureName;
}
