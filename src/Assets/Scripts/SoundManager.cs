/*
 * Plays and stops sounds by name. Each sound is a child object with an AudioSource, found by name
 * under this object, which is kept across scenes and reached through Instance. An unknown name
 * does nothing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;
	public static SoundManager Instance
	{
		get
		{
			if(instance == null)
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			return instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	//
	// Plays the AudioSource of that name among the children.
	//
	public void PlaySound(string soundName)
	{
		Transform sound = transform.Find(soundName);
		if(sound != null)
			sound.GetComponent<AudioSource>().Play();
	}

	public void StopSound(string soundName)
	{
		Transform sound = transform.Find(soundName);
		if(sound != null)
			sound.GetComponent<AudioSource>().Stop();
	}
}
