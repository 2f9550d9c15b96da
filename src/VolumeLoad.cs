using UnityEngine;
using UnityEngine.UI;

public class VolumeLoad : MonoBehaviour
{
    public AudioSource _audioSource;

    private void Start()
    {
        //This checks if this slider is called 'Music slider' and sets its value to the playerPrefs Music value. Same for sound ofcourse. Default value is 1 and that is for when the player has never touched any volume button yet.
        if (transform.name == "Music slider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music", 1f);
        }

        if (transform.name == "Sound slider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound", 1f);
        }
    }
}
