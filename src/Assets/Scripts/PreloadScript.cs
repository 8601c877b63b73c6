using UnityEngine;

public class PreloadScript : MonoBehaviour
{
	//
	// Scene loaded from the PreloadScene.
	//
	public static string nextScene;

	void Start()
	{
		Application.LoadLevel(nextScene);
	}
}
