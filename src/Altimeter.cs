/*
 * Each physics step, shows the tagged Player's height on a text label and fills a slider in
 * proportion to that height, either against a fixed scale or against a scale that grows by powers
 * of ten.
 */
using UnityEngine;
using UnityEngine.UI;

public class Altimeter : MonoBehaviour
{
    /// <summary>
    /// The three sections cover positive, negative and zero values, so zero reads "+0 m" and the
    /// minus sign comes from the literal in the second section.
    /// </summary>
    private const string _format = "+###0 m;-###0 m;+###0 m";

	public Slider _altimeterSlider;

    private Transform _player;
    private Text _label;
	private float _altitude;
	public bool dynamicScaling = true; 
	public float altimeterHeightScale = 10000f;

	void Start ()
	{
		_player = GameObject.FindWithTag ("Player").transform;
		_label = GetComponent<Text> ();
	}

	void FixedUpdate ()
	{
		// The branches pick the smallest scale of 1000, 10000 or 100000 that is larger than the
		// height, so 2500 m fills 0.25 of the slider; any height of 100000 or more fills it.
		if (dynamicScaling) {
			if (_player.position.y < 1000) {
				_altimeterSlider.value = _player.position.y / 1000;
			} else if (_player.position.y < 10000) {
				_altimeterSlider.value = _player.position.y / 10000;		
			} else if (_player.position.y < 100000) {
				_altimeterSlider.value = _player.position.y / 100000;
			}
			else{

				_altimeterSlider.value = 1;
			}
		} else {
			_altimeterSlider.value = _player.position.y / altimeterHeightScale;
		}

		_altitude = _player.position.y;

		_label.text = _altitude.ToString(_format);

	}
}
