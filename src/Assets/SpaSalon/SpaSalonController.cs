using UnityEngine;

public class SpaSalonController : MonoBehaviour
{
	//
	// The hint hand.
	//
	public GameObject tutorialPointer;

	//
	// The tool in use that has to be put down before containers swap.
	//
	public GameObject activeTool;

	//
	// Tools that close the girl's eyes stop her blinking while they are in use.
	//
	public bool canBlink = true;
	public int blinkCounter;
	public bool eyesShut;

	public GameObject eyeOpenLeft;
	public GameObject eyeOpenRight;
	public GameObject eyeClosedLeft;
	public GameObject eyeClosedRight;

	//
	// The brows; their children are the hairs the tweezers pluck.
	//
	public GameObject fuzzyBrow1;
	public GameObject fuzzyBrow2;

	void Start()
	{
		Invoke("Blink", 2f);
	}

	void Blink()
	{
		if(canBlink)
		{
			eyesShut = !eyesShut;

			eyeOpenLeft.SetActive(!eyesShut);
			eyeOpenRight.SetActive(!eyesShut);

			eyeClosedLeft.SetActive(eyesShut);
			eyeClosedRight.SetActive(eyesShut);
		}

		if(eyesShut)
			Invoke("Blink", 0.5f);
		else
			Invoke("Blink", Random.Range(2f, 5f));
	}

	public void OnToolSelection(int toolIndex)
	{

	}

	public void OnToolDeselection(int toolIndex)
	{
		if(blinkCounter <= 0)
			canBlink = true;
	}

	public void OnSetActiveToolController(int containerIndex)
	{
		StopTutorial();
	}

	public void OnPreSwapContainers(int containerIndex)
	{
		if(activeTool != null && activeTool.GetComponent<TanningCreameControler>().isSelected)
		{
			activeTool.GetComponent<TanningCreameControler>().hintObject.SetActive(false);
			activeTool.GetComponent<TanningCreameControler>().OnDeselected();
		}
		activeTool = null;

		StopTutorial();
	}

	public void StopTutorial()
	{
		tutorialPointer.SetActive(false);
	}
}
