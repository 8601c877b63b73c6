/*
 * Makes a tool sprite pickable. A press selects it, sends the configured message to the listed
 * objects and reports to the SpaSalonController on the main camera. Update then drags it under the
 * pointer, and release either snaps it back to initialPosition or leaves it where it was dropped.
 * initialPosition is taken in Start and is rewritten by ToolsContaintersController's layout, so
 * the return spot follows the layout. When containers change, that class also clears displaced and
 * calls OnSwap.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolController : MonoBehaviour {

	[HideInInspector]
	public Vector3 initialPosition;

	private Vector3 lastMousePosition;
	public bool selected;
	public bool sendMessageToChildren;
	public string methodToTriggerOnSelected;
	public string methodToTriggerOnDeselected;

	public List<GameObject> nottifyObjectsOnInteraction;
	public bool isDragStayInteractReturn;

	[HideInInspector]
	public bool displaced;
	public bool isOnLockPosition;

	/// <summary>
	/// Passed to SpaSalonController on selection and deselection; it stays -1 unless it is set
	/// elsewhere.
	/// </summary>
	public int toolIndexInContainer = -1;

	public string methodToTriggerOnSwap;

	public bool isDragable = true;

	public bool canPlayActionCompletedSound = true;

	private float upperLimitForDrag;
	private float lowerLimitForDrag;
	// Use this for initialization
	void Awake () {
		// With multi-touch off only one finger is tracked, so the mouse-style events below follow
		// a single touch.
		Input.multiTouchEnabled= false;

		// Drag limits in world units: y is clamped to [-6, 4.5] while x follows the pointer
		// freely.
		upperLimitForDrag = 4.5f;
		lowerLimitForDrag = -6;
	}

	void Start()
	{

		initialPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
	}
	
	void Update () {
	
		if (selected)
		{
			if (isDragable)
			{
				if (!isOnLockPosition)
				{
					Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// Keeps the tool's own z, so the camera depth returned by ScreenToWorldPoint
					// does not move it along z.
					transform.position = new Vector3(mPos.x, Mathf.Clamp(mPos.y, lowerLimitForDrag, upperLimitForDrag), transform.position.z);
				}
			}
		}
	}

	void OnMouseDown()
	{

		if (!selected)
		{
			selected= true;

			if (sendMessageToChildren)
			{
				if (!string.IsNullOrEmpty(methodToTriggerOnSelected))
				{
					for (int i=0 ; i < nottifyObjectsOnInteraction.Count; i++)
					{
						// Inactive listeners are skipped, so hidden objects get no message.
						if (nottifyObjectsOnInteraction[i].activeInHierarchy)
							nottifyObjectsOnInteraction[i].SendMessage(methodToTriggerOnSelected);
					}
				}
			
			}

			if (Camera.main.GetComponent<SpaSalonController>() != null)
				Camera.main.GetComponent<SpaSalonController>().OnToolSelection(toolIndexInContainer);

			// When an object named FacePaintSalon exists, its controller is told to deselect its
			// tool whenever this one is picked.
			if (GameObject.Find("FacePaintSalon") != null)
				GameObject.Find("FacePaintSalon").GetComponent<FacePaintSalonController>().OnToolDeselection();


			SoundManager.Instance.PlaySound("interact");
		}
	}

	void OnMouseUp()
	{
	
		if(selected)
		{
			selected = false;
			// Without isDragStayInteractReturn the tool always returns. With it, the first release
			// finds displaced false, leaves the tool where it was dropped and marks it displaced.
			// The next release of a draggable tool then returns it and clears displaced.
			if (!isDragStayInteractReturn ||(isDragStayInteractReturn & displaced && isDragable))
			{
				if (this.gameObject.GetComponent<RectTransform>().anchoredPosition3D != initialPosition)
					this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = initialPosition;

				displaced = false;
			}
			else
				displaced = true;

			if (this.sendMessageToChildren)
			{
				if (!string.IsNullOrEmpty(methodToTriggerOnDeselected))
				{
					for (int i=0 ; i < nottifyObjectsOnInteraction.Count; i++)
					{
						if (nottifyObjectsOnInteraction[i].activeInHierarchy)
							nottifyObjectsOnInteraction[i].SendMessage(methodToTriggerOnDeselected);
					}
				}
			}


			if (Camera.main.GetComponent<SpaSalonController>() != null)
				Camera.main.GetComponent<SpaSalonController>().OnToolDeselection(toolIndexInContainer);

			if(canPlayActionCompletedSound)
				SoundManager.Instance.PlaySound("action");

		}
	}

	public void OnSwap()
	{
		if (sendMessageToChildren)
		{
			if (!string.IsNullOrEmpty(methodToTriggerOnSwap))
			{
				for (int i=0 ; i < nottifyObjectsOnInteraction.Count; i++)
				{
					if (nottifyObjectsOnInteraction[i].activeInHierarchy)
						nottifyObjectsOnInteraction[i].SendMessage(methodToTriggerOnSwap);
				}
			}
		}
	}

	public void OnToolSelected()
	{

	}

	public void OnToolDeselected()
	{
	}

	public void OnLockOnPosition()
	{
		// Locked tools are no longer moved by Update. displaced set to true means the next
		// press-and-release of a draggable stay-tool sends it back to initialPosition.
		this.isOnLockPosition = true;
		this.displaced = true;
		this.selected = false;

	}
}
