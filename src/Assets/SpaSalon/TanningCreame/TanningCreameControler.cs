/*
 * Drives a paint-based cream tool. Selecting it sets up the paint component on targetObject with
 * clearTexture, mask, a 32-size circle brush in color and lock-area limits. It also shows the hint
 * and the tutorial pointer, and registers this object as the active tool. Painting is switched on
 * only by OnStartedPainting. Once painting has begun, Update ends the tool on the next mouse or
 * touch release by calling OnDeselected. OnStartedPainting increments the shared blinkCounter and
 * OnDeselected decrements it, and canBlink comes back once the counter reaches zero.
 */
using UnityEngine;
using AdvancedMobilePaint;


public class TanningCreameControler : MonoBehaviour {

	public GameObject targetObject;
	public GameObject hintObject;

	public Texture2D mask;
	public Color color;

	public bool isSelected;

	public Texture2D clearTexture;

	/// <summary>
	/// Set by OnStartedPainting. Update acts on a release only while this and isSelected are both
	/// true, so a selection that never started painting is not ended by a release.
	/// </summary>
	public bool isPainting;
	// Use this for initialization
	void Start () {
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingMask(mask);
	}

	void Setup()
	{
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture(clearTexture);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingMask(mask);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().CreateAreaLockMask(256,256);
	
	}
	// Update is called once per frame
	void Update () {
		if (isSelected)
		{
			if (isPainting)
			{
				if (Input.GetMouseButtonUp(0))
				{
					OnDeselected();
				}
			}
		
		}
	
	}

	public void OnSelected()
	{
	
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture(clearTexture);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingMask(mask);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().CreateAreaLockMask(256,256);

		isSelected = true;
		hintObject.SetActive(true);
		// Children 0 and 1 are hidden while the tool is in use and shown again in OnDeselected, so
		// this object needs at least two children.
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(1).gameObject.SetActive(false);



		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture(clearTexture);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingMask(mask);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(AdvancedMobilePaint.VectorBrush.Circle,32,color,null,false,false,true,false);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().CreateAreaLockMask(256,256);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useLockArea =true;
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useThreshold = true;
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode = AdvancedMobilePaint.BrushProperties.Default;
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = AdvancedMobilePaint.DrawMode.Default;



		// Needs a SpaSalonController on the main camera. Every pointer, blink and tool-deselection
		// call in this class goes through it.
		Camera.main.GetComponent<SpaSalonController>().tutorialPointer.SetActive(true);
		Camera.main.GetComponent<SpaSalonController>().tutorialPointer.GetComponent<Animator>().Play("TanningCreme");

		Camera.main.GetComponent<SpaSalonController>().activeTool= this.gameObject;

	}

	public void OnDeselected()
	{
		isSelected = false;
		isPainting = false;
		
		
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(true);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = false;
		
		

		// Reads toolIndexInContainer from the parent's ToolController, so this object must sit
		// directly under an object carrying a ToolController.
		Camera.main.GetComponent<SpaSalonController>().OnToolDeselection(transform.parent.gameObject.GetComponent<ToolController>().toolIndexInContainer);
		Camera.main.GetComponent<SpaSalonController>().blinkCounter--;
		if(Camera.main.GetComponent<SpaSalonController>().blinkCounter == 0)
			Camera.main.GetComponent<SpaSalonController>().canBlink = true;

		Camera.main.GetComponent<SpaSalonController>().tutorialPointer.SetActive(false);
	}

	public void OnStartedPainting()
	{
		hintObject.SetActive(false);
		isPainting = true;
		// hintObject must carry a ToolController. Clearing its selected flag stops that tool from
		// following the pointer in its own Update.
		hintObject.GetComponent<ToolController>().selected = false;
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
		Camera.main.GetComponent<SpaSalonController>().canBlink = false;
		Camera.main.GetComponent<SpaSalonController>().blinkCounter++;

		Camera.main.GetComponent<SpaSalonController>().tutorialPointer.SetActive(false);



	}
}
