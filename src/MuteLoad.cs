using UnityEngine;
using UnityEngine.UI;


public class MuteLoad : MonoBehaviour
{
    public GameObject _muteImage;
    public AudioSource _audioSouce;
    public GameObject _audioSouceObject;

    private bool _clicked;

    //Basically this same script was used in the mute button script but I wanted to seperate it. This script will also be handy if I want to put a mute button somewhere else.

    //Works the same way as the mute button but this checks the playerprefs at the start of the game.
    public void Start()
    {

        if (_audioSouce.name == "Music" && PlayerPrefs.GetInt("MusicBool") == 1) //number 1 = true
        {
            _muteImage.SetActive(true);
            _audioSouce.mute = true;
        }

        if (_audioSouce.name == "Sound" && PlayerPrefs.GetInt("SoundBool") == 1) //number 1 = true
        {
            _muteImage.SetActive(true);
            _audioSouceObject.SetActive(false);
        }

        _clicked = _muteImage;
    }
}
