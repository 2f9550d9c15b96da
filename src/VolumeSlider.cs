using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public AudioSource _audioSource;

    //Used for on start
    private void Start()
    {   
        //First checks if the current slider is the music one and gets the playerprefs for it so the volume is how the player left it. These if's are checking the names of the sliders.
        if(transform.name == "Music slider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music", 1f);
        }

        if (transform.name == "Sound slider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound", 1f);
        }

        _audioSource.volume = PlayerPrefs.GetFloat(_audioSource.name == "Sound" ? "Sound" : "Music", 1f);
    }


    public void OnValueChanged(float volume)
    {     
        _audioSource.volume = volume;
        if (_audioSource.name == "Sound")
        {
            //Sets the playerprefs for sound using the float that carries the sound volume value.
            PlayerPrefs.SetFloat("Sound", volume);
        }
        if (_audioSource.name == "Music")
        {
            //Sets the playerprefs for music using the float that carries the music volume value.
            PlayerPrefs.SetFloat("Music", volume);
        }
    }
}
