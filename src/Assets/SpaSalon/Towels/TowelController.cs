/*
 * Turns a towel into a paint tool. Selection sets a 64-size circle brush on targetObject's paint
 * component and enables drawing, and deselection disables drawing. Selection increments the shared
 * blinkCounter and deselection decrements it, and canBlink is restored at zero.
 */
using UnityEngine;
using AdvancedMobilePaint;

public class TowelController : MonoBehaviour {

	public GameObject targetObject; 

	public bool isSelected;
	// Use this for initialization
	void Start () {
	
	}

	public void OnSelected()
	{
		isSelected = true;

		Color c = Color.red;
		// The colour's alpha is zeroed, so the brush paints with a fully transparent colour.
		c.a = 0;
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush( AdvancedMobilePaint.VectorBrush.Circle, 64,c,null,false,true,false,false);
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = AdvancedMobilePaint.DrawMode.Default;
		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;

		Camera.main.GetComponent<SpaSalonController>().canBlink = false;	
		Camera.main.GetComponent<SpaSalonController>().blinkCounter++;
	}

	public void OnDeselected()
	{
		isSelected = false;

		targetObject.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = false;

		Camera.main.GetComponent<SpaSalonController>().blinkCounter--;
		if(Camera.main.GetComponent<SpaSalonController>().blinkCounter == 0)
			Camera.main.GetComponent<SpaSalonController>().canBlink = true;
	}
}
