/*
 * Applies the saved Sound and Music volumes to the assigned sources every frame. The first time
 * FirstStart is unset, it writes 0.5 defaults for both.
 */
using UnityEngine;

public class SetSound : MonoBehaviour
{
	public AudioSource Sound;

	public AudioSource Music;

	public AudioSource[] SoundPlanes;

	private void Update()
	{
		if (PlayerPrefs.GetInt("FirstStart") == 0)
		{
			PlayerPrefs.SetFloat("Sound", 0.5f);
			PlayerPrefs.SetFloat("Music", 0.5f);
			PlayerPrefs.SetInt("FirstStart", 1);
		}
		if (Sound != null)
		{
			Sound.volume = PlayerPrefs.GetFloat("Sound");
		}
		if (Music != null)
		{
			Music.volume = PlayerPrefs.GetFloat("Music");
		}
	}
}
