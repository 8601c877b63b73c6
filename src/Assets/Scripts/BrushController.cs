/*
 * Turns painting on the face paint salon's mask surface on while the brush is held and off when it
 * is put down. The surface is found through the FacePaintSalon object on each call.
 */
using UnityEngine;

public class BrushController : MonoBehaviour
{
	public Texture2D brush;
	public Texture2D targetDrawTexture;

	/// <summary>
	/// Passed as the circle brush's size only when the brush is picked up.
	/// </summary>
	public int brushSize = 48;

	//
	// Picked up: paints the chosen face mask onto the face under the brush.
	//
	public void OnSelected()
	{
		AdvancedMobilePaint.AdvancedMobilePaint face = GameObject.Find("FacePaintSalon").GetComponent<FacePaintSalonController>().faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>();

		face.SetVectorBrush(AdvancedMobilePaint.VectorBrush.Circle, brushSize, Color.white, targetDrawTexture, false, true, false, false);
		face.useLockArea = false;
		face.drawEnabled = true;
	}

	public void OnDeselected()
	{
		GameObject.Find("FacePaintSalon").GetComponent<FacePaintSalonController>().faceMaskHolder.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = false;
	}
}
