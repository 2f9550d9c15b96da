/*
 * Once at start, scales each AudioSource on this object and its children by the saved Sound
 * volume; 0.8 with Sound 0.5 becomes 0.4.
 */
using UnityEngine;

public class SetSoundAirPlane : MonoBehaviour
{
	public AudioSource[] Sounds;

	private void Start()
	{
		Sounds = GetComponentsInChildren<AudioSource>();
		for (int i = 0; i < Sounds.Length; i++)
		{
			Sounds[i].volume *= PlayerPrefs.GetFloat("Sound");
		}
	}
}
