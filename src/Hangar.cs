/*
 * Drives the plane selection screen: the buttons cycle CurrentPlane, and ActivatePlane then shows
 * the matching model, dot, name and buy button. UnlockPlane spends gold through Gold.Remove and
 * records each unlock in GameProgress. Index 5 is a special entry that unlocks every plane from 0
 * to 5 and uses the gold buy button. Init runs lazily from every entry point, so a button pressed
 * before Start still works.
 */
using UnityEngine;

public class Hangar : MonoBehaviour
{
	/// <summary>
	/// These arrays are read in parallel by CurrentPlane and need at least as many entries as
	/// _planes.
	/// </summary>
	public GameObject[] _planes;
	public string[] _planeNames;
	public int[] _planeCost;
	public GameObject[] _dots;
	public UnityEngine.UI.Text _nameLabel;
	public GameProgress _gameProgress;
	public GameObject _buyButton;
	public GameObject _goldBuyButton;
	public UnityEngine.UI.Text _priceTag;
	public UnityEngine.UI.Text _goldPriceTag;
	public GameObject _shop;
    public GameObject _notEnoughGold;
    public Gold _gold;
	public MissionButtonsArea _missionButtonsArea;

	private GameManager _gameman;
	private bool _initOK;

	void Start ()
	{
		Init ();
	}
	
	public void NextPlane ()
	{
		CyclePlane (true);
	}
	
	public void PreviousPlane ()
	{
		CyclePlane (false);
	}
	
	public void UnlockPlane ()
	{
		Init ();

		int plane = _gameman.CurrentPlane;

		// If Remove reports too little gold, the shop and the not-enough-gold notice open instead.
		if (_gold.Remove(_planeCost[plane])) {
			if (plane == 5) {
				_gameProgress.UnlockPlane (0);
				_gameProgress.UnlockPlane (1);
				_gameProgress.UnlockPlane (2);
				_gameProgress.UnlockPlane (3);
				_gameProgress.UnlockPlane (4);
				_gameProgress.UnlockPlane (5);
                _buyButton.SetActive(false);
                _goldBuyButton.SetActive(false);
				AnalyticEvents.BoughtPlane(_planeNames[0]);
				AnalyticEvents.BoughtPlane(_planeNames[1]);
				AnalyticEvents.BoughtPlane(_planeNames[2]);
				AnalyticEvents.BoughtPlane(_planeNames[3]);
				AnalyticEvents.BoughtPlane(_planeNames[4]);
				AnalyticEvents.BoughtPlane(_planeNames[5]);
			} else {
				_gameProgress.UnlockPlane (plane);
				_buyButton.SetActive(false);
				AnalyticEvents.BoughtPlane(_planeNames[plane]);
			}
			// Throws if no Achievements object exists.
			FindObjectOfType<Achievements> ().OnBuyAircraft ();

		} else {
			_shop.SetActive (true);
			_notEnoughGold.SetActive(true);
		}
	}
	
	/// <summary>
	/// Wraps around the ends of the list: with six planes, going forward from index 5 gives 0, and
	/// going back from 0 gives 5.
	/// </summary>
	private void CyclePlane (bool forward)
	{
		Init ();

		// The old plane is hidden before the index changes, because CurrentPlane is the only
		// record of which plane is shown.
		_planes [_gameman.CurrentPlane].SetActive (false);
        _dots[_gameman.CurrentPlane].SetActive(false);
		
		if (forward) {
			_gameman.CurrentPlane++;
			if (_gameman.CurrentPlane >= _planes.Length) {
				_gameman.CurrentPlane = 0;
			}
		} else {
			_gameman.CurrentPlane--;
			if (_gameman.CurrentPlane < 0) {
				_gameman.CurrentPlane = _planes.Length - 1;
			}
		}

		ActivatePlane ();

		_missionButtonsArea.UpdateButtons ();
	}

	private void ActivatePlane ()
	{
		// Resets any rotation left on the model from its last showing.
		_planes [_gameman.CurrentPlane].transform.localRotation = Quaternion.identity;
		_planes [_gameman.CurrentPlane].SetActive (true);
        _dots[_gameman.CurrentPlane].SetActive(true);
		_nameLabel.text = _planeNames [_gameman.CurrentPlane];

		bool unlocked = _gameProgress.IsPlaneUnlocked (_gameman.CurrentPlane);
		// Plane 5 shows only the gold button and no price tag.
		if (_gameman.CurrentPlane == 5) {
			_goldBuyButton.SetActive (!unlocked);
			_buyButton.SetActive (false);
		} else {
			_goldBuyButton.SetActive (false);
			_buyButton.SetActive (!unlocked);
			_priceTag.text = Gold.Format (_planeCost [_gameman.CurrentPlane]);
		}
	}

	/// <summary>
	/// Replaces the inspector values of _gameProgress and _gold with the GameManager's progress and
	/// the Gold found in the scene, then shows the current plane.
	/// </summary>
	private void Init ()
	{
		if (_initOK) {
			return;
		}
		_gameman = FindObjectOfType<GameManager> ();
		_gameProgress = _gameman.GetProgress ();
		_gold = FindObjectOfType<Gold> ();
		ActivatePlane ();
		_initOK = true;
	}
}
