/*
 * Caches saved progress (plane unlocks, mission stars, gold and one-time flags), loading it lazily
 * from PlayerPrefsHelper. Every getter and setter calls Init first, so it works before Start runs,
 * and setters write through to PlayerPrefs at once. Gold lives in the Gold component, and
 * AmountChanged saves each later change.
 */
using UnityEngine;

public class GameProgress : MonoBehaviour
{
	private const int _starsPerMission = 3;

	private const int _missions = 51;

	public Gold _gold;

	/// <summary>
	/// Its length, set in the inspector, decides how many planes are loaded; Init forces entry 0 to
	/// true.
	/// </summary>
	public bool[] _isPlaneUnlocked;

	private bool _initOK;

	/// <summary>
	/// Flat mission*3+star flags, sized for 51 missions so IDs 0 to 50 fit.
	/// </summary>
	private bool[] _stars;

	private bool _socialMediaLike;

	private bool _gameRated;

	private bool _areAdsDisabled;

	public bool IsPlaneUnlocked(int id)
	{
		Init();
		return _isPlaneUnlocked[id];
	}

	public void UnlockPlane(int id)
	{
		Init();
		_isPlaneUnlocked[id] = true;
		PlayerPrefsHelper.SavePlaneUnlock(id);
	}

	public bool IsStarUnlocked(int missionID, int starID)
	{
		Init();
		return _stars[GetStarIndex(missionID, starID)];
	}

	public void UnlockStar(int missionID, int starID)
	{
		Init();
		_stars[GetStarIndex(missionID, starID)] = true;
		PlayerPrefsHelper.SaveStar(missionID, starID);
	}

	public bool GetSocialMediaLike()
	{
		Init();
		return _socialMediaLike;
	}

	public void SetSocialMediaLike()
	{
		Init();
		_socialMediaLike = true;
		PlayerPrefsHelper.SaveSocialMediaLike();
	}

	public bool IsGameRated()
	{
		Init();
		return _gameRated;
	}

	public void SaveGameRating()
	{
		Init();
		_gameRated = true;
		PlayerPrefsHelper.SaveGameRating();
	}

	public bool AreAdsDisabled()
	{
		Init();
		return _areAdsDisabled;
	}

	public void DisableAds()
	{
		Init();
		_areAdsDisabled = true;
		PlayerPrefsHelper.DisableAds();
	}

	/// <summary>
	/// The _initOK guard stops the stored gold being added, or the handler subscribed, more than
	/// once. Stored gold is added to what _gold already holds, not assigned.
	/// </summary>
	private void Init()
	{
		if (_initOK)
		{
			return;
		}
		_stars = new bool[_missions * _starsPerMission];
		_gold.Add(PlayerPrefsHelper.GetGold());
		_gold.AmountChanged += OnGoldChange;
		_isPlaneUnlocked[0] = true;
		for (int i = 1; i < _isPlaneUnlocked.Length; i++)
		{
			_isPlaneUnlocked[i] = PlayerPrefsHelper.IsPlaneUnlocked(i);
		}
		for (int j = 0; j < _stars.Length; j++)
		{
			// Maps the flat index back; index 31 is mission 10, star 1.
			_stars[j] = PlayerPrefsHelper.GetStar(GetMissionID(j), GetStarID(j));
		}
		_socialMediaLike = PlayerPrefsHelper.GetSocialMediaLike();
		_gameRated = PlayerPrefsHelper.GetRating();
		_areAdsDisabled = PlayerPrefsHelper.AreAdsDisabled();
		_initOK = true;
	}

	private void OnGoldChange(int amount)
	{
		PlayerPrefsHelper.SaveGold(amount);
	}

	/// <summary>
	/// Mission 50, star 2 maps to 152, the last slot.
	/// </summary>
	private int GetStarIndex(int missionID, int starID)
	{
		return missionID * _starsPerMission + starID;
	}

	private int GetMissionID(int index)
	{
		return index / _starsPerMission;
	}

	private int GetStarID(int index)
	{
		return index % _starsPerMission;
	}

	private void Start()
	{
		Init();
	}
}
