using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour
{
    public GameObject _muteImage;
    public AudioSource _audioSouce;
    public GameObject _audioSouceObject;

    private bool _clicked;

    public void OnEnable()
    {
        
        //These if's check if the mute has been turned on in the past each time the game loads.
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

        _clicked = _muteImage.activeSelf;
    }

    public void OnClick()
    {
        _clicked = !_clicked;
        _muteImage.SetActive(_clicked);

        if (_audioSouce != null && _audioSouce.name == "Music")
        {
            _audioSouce.mute = _clicked;
            PlayerPrefs.SetInt("MusicBool", (0)); //Number 0 is false
            if (_clicked)
            {
                PlayerPrefs.SetInt("MusicBool", 1); //Number 1 is true
            }
        }
        if (_audioSouceObject != null)
        {
            _audioSouceObject.SetActive(!_clicked);
            if (_clicked)
            {
                PlayerPrefs.SetInt("SoundBool", 1); //Number 1 is true
            }
            else
            {
                PlayerPrefs.SetInt("SoundBool", 0); //Number 0 is false
            }
            Debug.Log(PlayerPrefs.GetInt("SoundBool"));
        }
    }
}
