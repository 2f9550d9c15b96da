/*
 * Each physics step, works out speed from how far the player moved since the last step and shows
 * it in knots.
 */
using UnityEngine;
using UnityEngine.UI;

public class Speedometer : MonoBehaviour
{
    private const float _mpsToKnots = 1.94384449f;
	private const string _format = "000 knots";

    public Transform _player;

    private Text _label;
	private float _speed;

	/// <summary>
	/// Set in Start so the first step measures a real movement rather than the distance from the
	/// origin.
	/// </summary>
	private Vector3 _lastposition = Vector3.zero;
	private Vector3 _displacement = Vector3.zero;

	void Start () {
		_label = GetComponent<Text> ();

		_lastposition = _player.position;
	}

	void FixedUpdate () {


		_displacement = _player.position - _lastposition;

		// Moving 0.5 m in a 0.02 s step gives 25 m/s, or about 48.6 knots, and the label shows
		// "049 knots".
		_speed = _displacement.magnitude / Time.deltaTime * _mpsToKnots;

		_label.text = _speed.ToString(_format);

		_lastposition = _player.position;
	}
}
