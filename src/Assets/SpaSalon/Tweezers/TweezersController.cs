/*
 * Plucks brow hairs with a tweezers tool. While it is selected, Update finds which target
 * rectangle contains toolTip and, on entry, starts the action animation, the particles and a
 * sound. While the tip is inside, a forward ray from the tip deactivates any hit collider tagged
 * Brow whose grandparent is that target. Leaving the zone or deselecting stops the effects and
 * plays a completion sound if all checked children of fuzzyBrow1 and fuzzyBrow2 are inactive.
 * Selection and deselection also change the shared blinkCounter.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweezersController : MonoBehaviour {

	public List<GameObject> targets;

	public Animator toolAnimator;
	public ParticleSystem particles;

	public bool isInActiveZone;

	public GameObject toolTip;

	public bool isSelected;

	/// <summary>
	/// Buffer for GetWorldCorners, filled in the order bottom-left, top-left, top-right,
	/// bottom-right; it is allocated once in Start and reused every frame.
	/// </summary>
	private Vector3[] corners;

	private int targetIndex = 0;

	public Texture2D clearTexture;
	public Texture2D brush;
	// Use this for initialization
	void Start () {
		corners = new Vector3[4];
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isSelected)
		{
			if (!isInActiveZone)
			{
				for (int i =0 ; i < targets.Count; i++)
				{
					targets[i].GetComponent<RectTransform>().GetWorldCorners(corners);
					// The tip is inside when it lies between corners 0 and 3 in x, for a target
					// whose corner 3 lies right of corner 0.
					if (toolTip.transform.position.x > corners[0].x)
						if ( toolTip.transform.position.x < corners[3].x)
							if ( toolTip.transform.position.y < corners[1].y)
								if (toolTip.transform.position.y > corners[0].y)
								{
									isInActiveZone = true;
									targetIndex =i;
									OnEnterActveZone(i);
									break;
								}

					// Same test with the x order reversed, for a target whose corner 3 lies left
					// of corner 0, as with a mirrored rectangle. The first target that matches
					// wins.
					if (toolTip.transform.position.x < corners[0].x)
						if ( toolTip.transform.position.x > corners[3].x)
							if ( toolTip.transform.position.y < corners[1].y)
								if (toolTip.transform.position.y > corners[0].y)
								{
									isInActiveZone = true;
									targetIndex =i;
									OnEnterActveZone(i);
									break;
								}


				}
			}

			if (isInActiveZone)
			{
					targets[targetIndex].GetComponent<RectTransform>().GetWorldCorners(corners);
				// The exit test depends on the index: target 0 uses the left-to-right check and
				// target 1 the reversed one. An index above 1 gets no exit test in this block.
				if (targetIndex == 0)
				{
					if (toolTip.transform.position.x > corners[0].x )
						if ( toolTip.transform.position.x < corners[3].x)
							if ( toolTip.transform.position.y < corners[1].y)
								if (toolTip.transform.position.y > corners[0].y)
								{

								}
								else
									OnLeaveActiveZone();
							else
								OnLeaveActiveZone();
						else
							OnLeaveActiveZone();
					else
						OnLeaveActiveZone();

				}else
				if(targetIndex == 1)
				{
					if (toolTip.transform.position.x < corners[0].x )
						if ( toolTip.transform.position.x > corners[3].x)
							if ( toolTip.transform.position.y < corners[1].y)
								if (toolTip.transform.position.y > corners[0].y)
								{
									
								}
								else
									OnLeaveActiveZone();
							else
								OnLeaveActiveZone();
						else
							OnLeaveActiveZone();
					else
						OnLeaveActiveZone();
				}
			
			}

			if (isInActiveZone)
			{
				Transform target = targets[targetIndex].transform;
				// The ray points along world +z. The Raycast result is not read; hit.collider is
				// checked instead and stays null when nothing is hit.
				Ray ray = new Ray(toolTip.transform.position, Vector3.forward);
				RaycastHit hit = new RaycastHit();
				Physics.Raycast(ray,out hit);
				if (hit.collider != null)
				{
					// Only hairs of the current target are removed, because the hit object's
					// parent's parent must be that target's transform.
					if(hit.collider.gameObject.tag == "Brow")
						if(hit.collider.gameObject.transform.parent.parent == target)
							hit.collider.gameObject.SetActive(false);
				}
				
			}
		}
	
	}

	void OnEnterActveZone(int index)
	{
		toolAnimator.Play("TweezersAction");
		particles.Play();
		SoundManager.Instance.PlaySound("scissors");


	}

	void OnLeaveActiveZone()
	{
		isInActiveZone = false;

		toolAnimator.Play("Idle");
		particles.Stop();

		SoundManager.Instance.StopSound("scissors");

		// The loop runs to fuzzyBrow1's child count and checks the same index in fuzzyBrow2, so
		// fuzzyBrow2 needs at least as many children.
		bool doneMessage = true;
		for (int i =0; i < Camera.main.GetComponent<SpaSalonController>().fuzzyBrow1.transform.childCount ;i++)
		{
			if (Camera.main.GetComponent<SpaSalonController>().fuzzyBrow1.transform.GetChild(i).gameObject.activeInHierarchy)
				doneMessage = false;

			if (Camera.main.GetComponent<SpaSalonController>().fuzzyBrow2.transform.GetChild(i).gameObject.activeInHierarchy)
				doneMessage = false;
		}
		if (doneMessage)
			SoundManager.Instance.PlaySound("brows!");
	}

	public void OnToolSelected()
	{
		isSelected = true;
		Camera.main.GetComponent<SpaSalonController>().canBlink = false;
		Camera.main.GetComponent<SpaSalonController>().blinkCounter++;
	}

	public void OnToolDeselected()
	{
		isSelected = false;
		isInActiveZone = false;
		
		toolAnimator.Play("Idle");
		particles.Stop();

		SoundManager.Instance.StopSound("scissors");

		bool doneMessage = true;
		for (int i =0; i < Camera.main.GetComponent<SpaSalonController>().fuzzyBrow1.transform.childCount ;i++)
		{
			if (Camera.main.GetComponent<SpaSalonController>().fuzzyBrow1.transform.GetChild(i).gameObject.activeInHierarchy)
				doneMessage = false;
			
			if (Camera.main.GetComponent<SpaSalonController>().fuzzyBrow2.transform.GetChild(i).gameObject.activeInHierarchy)
				doneMessage = false;
		}
		
		if (doneMessage)
			SoundManager.Instance.PlaySound("brows!");

		// Balances the increment from OnToolSelected; canBlink returns only once every tool
		// holding it has released.
		Camera.main.GetComponent<SpaSalonController>().blinkCounter--;
		if(Camera.main.GetComponent<SpaSalonController>().blinkCounter == 0)
			Camera.main.GetComponent<SpaSalonController>().canBlink = true;
	}
	
	/// <summary>
	/// Resets the tool as deselection does, but sets canBlink back on without changing
	/// blinkCounter.
	/// </summary>
	public void OnSwipe()
	{
		isSelected = false;
		isInActiveZone = false;

		toolAnimator.Play("Idle");
		particles.Stop();
		
		SoundManager.Instance.StopSound("scissors");
		
		bool doneMessage = true;
		for (int i =0; i < Camera.main.GetComponent<SpaSalonController>().fuzzyBrow1.transform.childCount ;i++)
		{
			if (Camera.main.GetComponent<SpaSalonController>().fuzzyBrow1.transform.GetChild(i).gameObject.activeInHierarchy)
				doneMessage = false;
			
			if (Camera.main.GetComponent<SpaSalonController>().fuzzyBrow2.transform.GetChild(i).gameObject.activeInHierarchy)
				doneMessage = false;
		}
	

		Camera.main.GetComponent<SpaSalonController>().canBlink = true;
	}


}
