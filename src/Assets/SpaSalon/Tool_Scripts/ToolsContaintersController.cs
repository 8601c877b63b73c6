/*
 * Pages through containers of tools, showing one at a time. SwapNextHolder and SwapPreviousHolder
 * reset the tools of the leaving container, place the leaving and entering containers under
 * swapHolder1 and swapHolder2, and play SwapHolders. SwapDone puts every container back under this
 * object and re-enables the buttons, and EndSwapSafe clears isSwaping shortly after. Going past
 * the last container moves to another scene, and going back before the first opens a leave dialog.
 * SetContainerLayout spreads the active tools evenly and stores each spot as the tool's
 * initialPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ToolsContaintersController : MonoBehaviour {

	public GameObject swapHolder1;
	public GameObject swapHolder2;


	public List<GameObject> containers;
	/// <summary>
	/// Index of the container on show. The swap methods keep it between 0 and containers.Count-1,
	/// because at either end they leave the scene or show a dialog instead of stepping past.
	/// </summary>
	public int curentContainer;
	/// <summary>
	/// Set when a swap starts and cleared only in EndSwapSafe. While it is true both swap methods
	/// return at once, so a second press cannot start an overlapping swap.
	/// </summary>
	public bool isSwaping;

	public GameObject buttonSwapPrevious;
	public GameObject buttonSwapNext;

	public GameObject spaController;

	public GameObject leaveSceneDialog;

	void Start () 
	{
		Input.multiTouchEnabled = false;
		SetContainerLayout(containers[0].GetComponent<RectTransform>());
	}

	public void Restart()
	{

		// On the first container there is nothing to move back. Otherwise the current and first
		// containers are placed at the holder positions and the current container's tools are
		// reset before the index returns to 0.
		if (curentContainer != 0)
		{
			containers[curentContainer].transform.position = swapHolder2.transform.position;
			containers[0].transform.position = swapHolder1.transform.position;
			for (int i = 0; i < containers[curentContainer].transform.childCount; i++)
			{
				if(containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>() != null)
				{
					if (containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().isDragStayInteractReturn)
					{
						// Stay-in-place tools are snapped to their layout spot and their displaced
						// flag is cleared, so their next release follows the first-drop rule
						// again.
						containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition3D = containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().initialPosition;
						containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().displaced = false;
					}
				}
			}
			
			for (int i = 0; i < containers[curentContainer].transform.childCount; i++)
			{
				if (containers[curentContainer].transform.GetChild(i).gameObject.activeInHierarchy)
				if(containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>() != null)
				{
				   
					containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().OnSwap();
				}
			}
		}
		
		curentContainer = 0;


		
		SetContainerLayout(containers[curentContainer].GetComponent<RectTransform>());
	}

	void EndSwapSafe()
	{
		isSwaping = false;
		spaController.GetComponent<SpaSalonController>().canBlink = true;

		// The shared counter is zeroed rather than decremented, so no tool counted before the swap
		// still holds blinking off.
		Camera.main.GetComponent<SpaSalonController>().blinkCounter = 0;
	}

	void SwapDone()
	{


		// Every container is reparented back here, undoing the holder parenting from the swap
		// methods; only the current container is then centred.
		for(int i=0 ;i < containers.Count; i++)
			containers[i].transform.SetParent(transform);
		
		containers[curentContainer].transform.localPosition = Vector3.zero;
		containers[curentContainer].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		buttonSwapNext.GetComponent<Button>().interactable = true;
		buttonSwapPrevious.GetComponent<Button>().interactable = true;

		// isSwaping stays set for 0.2 seconds after the buttons come back, and EndSwapSafe then
		// clears it.
		Invoke("EndSwapSafe",0.2f);
		spaController.GetComponent<SpaSalonController>().OnSetActiveToolController(curentContainer);

	}

	public void SwapNextHolder()
	{
		if(isSwaping)
			return;
		if (!isSwaping)
		{
			SoundManager.Instance.PlaySound("button");
			// On the last container, Next loads PreloadScene with FacePaintSalon as the next
			// scene. An interstitial is shown first unless either purchase status flag is set.
			if (curentContainer == containers.Count-1)
			{
				if(!ZenvirixAndroidInApps.STATUS_REMOVEADS && !ZenvirixAndroidInApps.STATUS_SPECIAL)
					ZenvirixCMS.Instance.ShowInterstitial(2);

				PreloadScript.nextScene = "FacePaintSalon";
				Application.LoadLevel("PreloadScene");
			}else
			{
				isSwaping = true;
				
				spaController.GetComponent<SpaSalonController>().OnPreSwapContainers(curentContainer);
				for (int i = 0; i < containers[curentContainer].transform.childCount; i++)
				{
				if(containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>() != null)
					{
						if (containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().isDragStayInteractReturn)
						{
							containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition3D = containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().initialPosition;
							containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().displaced = false;
						}
						// Here OnSwap reaches every child with a ToolController, active or not,
						// while Restart and SwapPreviousHolder skip inactive children.
						containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().OnSwap();
					}
				}
				// The leaving container goes under swapHolder1 and the entering one under
				// swapHolder2, each at local zero, before SwapHolders is played on this object.
				containers[curentContainer].transform.SetParent(swapHolder1.transform);
				containers[curentContainer].transform.localPosition = Vector3.zero;
				
				containers[curentContainer+1].transform.SetParent(swapHolder2.transform);
				containers[curentContainer+1].transform.localPosition = Vector3.zero;
				
				gameObject.GetComponent<Animator>().Play("SwapHolders");
				
				// The index moves before SwapDone runs, so the layout below and SwapDone already
				// use the new container.
				curentContainer++;
				buttonSwapNext.GetComponent<Button>().interactable = false;
				buttonSwapPrevious.GetComponent<Button>().interactable = false;
				
				SoundManager.Instance.PlaySound("swipe");
				
				SetContainerLayout(containers[curentContainer].GetComponent<RectTransform>());
			}
		}
	}

	public void SwapPreviousHolder()
	{
		if(isSwaping)
			return;
		if (!isSwaping)
		{
			SoundManager.Instance.PlaySound("button");
			// Going back from the first container stops the tutorial and opens leaveSceneDialog
			// through the MenuManager on the object named Canvas.
			if (curentContainer == 0)
			{
				spaController.GetComponent<SpaSalonController>().StopTutorial();
				GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(leaveSceneDialog);
			}else
			{
				isSwaping = true;
				
				spaController.GetComponent<SpaSalonController>().OnPreSwapContainers(curentContainer);
				containers[curentContainer].transform.SetParent(swapHolder1.transform);
				containers[curentContainer].transform.localPosition = Vector3.zero;
				
				containers[curentContainer-1].transform.SetParent(swapHolder2.transform);
				containers[curentContainer-1].transform.localPosition = Vector3.zero;
				
				gameObject.GetComponent<Animator>().Play("SwapHolders");

				for (int i = 0; i < containers[curentContainer].transform.childCount; i++)
				{
					if(containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>() != null)
					{
						if (containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().isDragStayInteractReturn)
						{
							containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition3D = containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().initialPosition;
							containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().displaced = false;
						}
					}
				}
				
				for (int i = 0; i < containers[curentContainer].transform.childCount; i++)
				{
					if (containers[curentContainer].transform.GetChild(i).gameObject.activeInHierarchy)
					if(containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>() != null)
					{

						containers[curentContainer].transform.GetChild(i).gameObject.GetComponent<ToolController>().OnSwap();
					}
				}
				
				
				curentContainer--;
				buttonSwapNext.GetComponent<Button>().interactable = false;
				buttonSwapPrevious.GetComponent<Button>().interactable = false;
				SoundManager.Instance.PlaySound("swipe");
				
				SetContainerLayout(containers[curentContainer].GetComponent<RectTransform>());
			}
		}
	}

	public void OnRemoveAdsContainerLayout()
	{
		SetContainerLayout(containers[curentContainer].GetComponent<RectTransform>());
	}

	/// <summary>
	/// Lays out the active children across the container width with equal gaps, counting the gaps
	/// at both ends. Example: width 1000 with two active tools 200 wide gives space = (1000-400)/3
	/// = 200. offset starts at -500+200 = -300, so the first tool's x is -300+100 = -200. offset
	/// then becomes 100, so the second tool's x is 200.
	/// </summary>
	void SetContainerLayout( RectTransform container)
	{
		float containerSize = container.sizeDelta.x; 
		
		int activeChildren =0;
		float childrenTotalWidth = 0;
		float space =0;
		//determine childs count
		for (int i = 0;  i < container.childCount; i++)
		{
			if (container.GetChild(i).gameObject.activeInHierarchy )
			{
				activeChildren++;
				
				childrenTotalWidth += container.GetChild(i).gameObject.GetComponent<RectTransform>().sizeDelta.x;
			}
		}
		
		// With no active children nothing moves. If the children are wider in total than the
		// container, space is negative and neighbours overlap.
		if (activeChildren > 0)
		{
			space = (containerSize - childrenTotalWidth) / (activeChildren + 1);
			
			float offset = -containerSize / 2 + space;
			for (int i = 0;  i < container.childCount; i++)
			{
				if (container.GetChild(i).gameObject.activeInHierarchy)
				{
					// offset is the child's left edge, so adding half its width gives its centre
					// x; y is kept. These are anchoredPosition values, so the row is centred on
					// the container only when the children are anchored at its middle.
					container.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(offset + container.GetChild(i).gameObject.GetComponent<RectTransform>().sizeDelta.x / 2,
					                                                                                               container.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition.y);
					
					
					
					offset += container.GetChild(i).gameObject.GetComponent<RectTransform>().sizeDelta.x + space;
					// Storing the new spot as initialPosition makes ToolController return the tool
					// here rather than to the spot Start first recorded.
					if(container.GetChild(i).gameObject.GetComponent<ToolController>() != null)
						container.GetChild(i).gameObject.GetComponent<ToolController>().initialPosition = container.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition3D;
				}
			}
		}
	}
}
