/*
 * Each item button keeps its index and, on click, sends OnItemClick with that index to the scene
 * controller object, whose script decides what the click does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemController : MonoBehaviour
{
	public int index;
	public GameObject lockIcon;
	public GameObject contentIcon;
	public Image secondaryContentIcon;
	public GameObject sceneController;

	public Sprite watchWideoIcon;
	public Sprite buyInAppIcon;

	//
	// The item's button.
	//
	public void OnClick()
	{
		sceneController.SendMessage("OnItemClick", index);
	}
}
