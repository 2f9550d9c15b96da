/*
 * Counts down charges from the inspector total and shows the count as left over total, for example
 * "3/5".
 */
using UnityEngine;

public class WaterIndicator : MonoBehaviour
{
	public GameObject _indicatorGO;
	public UnityEngine.UI.Text _label;

	public int _charges = 5;

	/// <summary>
	/// Its initial value is replaced by _charges in Start.
	/// </summary>
	private int _chargesLeft = 5;

	void Start ()
	{
		_chargesLeft = _charges;
		_indicatorGO.SetActive (true);
		UpdateLabel ();
	}

	public void SpendCharge ()
	{
		_chargesLeft--;
		UpdateLabel ();
	}

	void UpdateLabel ()
	{
		_label.text = _chargesLeft + "/" + _charges;
	}
}
