/*
 * Keeps a persistent loading popup that covers the app while it is paused, once SetShowFakeLoading
 * has turned it on. A pause shows child 0 and schedules DisableFakeLoadingPopup after
 * fakeLoadingRemovalTimer seconds. Both the showing and the hiding are reported to
 * ZenvirixCMS.Instance. After each scene load the popup is moved in front of the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeLoading : MonoBehaviour
{
	private static FakeLoading instance;
	public static bool showFakeLoading = false;
	public static int fakeLoadingRemovalTimer = 8;

	public static FakeLoading Instance
	{
		get{
			// Found lazily in the scene on first access; stays null if no instance exists.
			if(instance == null)
			    instance = FindObjectOfType(typeof(FakeLoading)) as FakeLoading;
			return instance;
		}
	}

	void OnEnable()
	{
		//Start listening for scene loads as soon as this script is enabled.
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	void OnDisable()
	{
		//Stop listening for scene loads as soon as this script is disabled.
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	void OnLevelLoaded(Scene scene, LoadSceneMode mode)
	{
		// Puts both popup children at x = 0, y = 0 and one unit beyond the camera on z, so a
		// camera at z = -10 gives z = -9. Only child 0's position decides whether to move.
		if(transform.GetChild(0).GetChild(0).position.z != Camera.main.transform.position.z + 1)
		{
			Vector3 position = new Vector3(0, 0, Camera.main.transform.position.z + 1);
			transform.GetChild(0).GetChild(1).position = position;
			transform.GetChild(0).GetChild(0).position = position;
		}
	}

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void DisableFakeLoadingPopup()
	{
		transform.GetChild(0).gameObject.SetActive(false);
		
		ZenvirixCMS.Instance.CMSLoadingHidden();
	}

	void OnApplicationPause(bool status)
	{
		if (status && showFakeLoading == true)
		{
			// Cancelling first restarts the timer, so repeated pauses leave one pending hide
			// instead of several.
			CancelInvoke("DisableFakeLoadingPopup");
			
			transform.GetChild(0).gameObject.SetActive(true);
			Invoke("DisableFakeLoadingPopup", fakeLoadingRemovalTimer);
			
			ZenvirixCMS.Instance.CMSLoadingStarted();
		}
	}

	public void SetShowFakeLoading()
	{
		if (showFakeLoading == false)
		{
			showFakeLoading = true;
		}

		// A popup that is already showing is hidden at once, and its pending timed hide is
		// dropped.
		if (transform.GetChild(0).gameObject.activeSelf == true)
		{
			CancelInvoke("DisableFakeLoadingPopup");

			DisableFakeLoadingPopup();
		}
	}
}
