/*
 * Holds the game state that must survive scene changes. The current mission id and MissionInfo,
 * the selected plane, the restart flag and the victory count are static fields, so every instance
 * and every later scene sees the same values. Awake keeps the first instance alive with
 * DontDestroyOnLoad, destroys later copies and fills the state from Inspector values and saved
 * victories. The play, restart, next-mission and hangar methods each load a scene through
 * LoadingScreen and then set the time scale back to 1, undoing PauseGame. The tutorial flag and
 * victories are stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using WelbeVel;
using WelbeVel.LoadingScreen;
using UnityEngine.Events;

public class GameManager : MonoBehaviour {

	private const string _menuSceneName = "Menu";
	private const string _gameSceneName = "Game";

	private const string TUTORIAL_SAVE_KEY = "Tutorial";

    /// <summary>
    /// The static fields are shared by all instances. Only the surviving instance's Awake sets them
    /// from the serialized starting values.
    /// </summary>
    private static int _mission = 0;
    [SerializeField]
    private int _startingMission;
    [SerializeField]
    private int _startingPlane;
    private static int _plane;
    private static int _victories;
    [SerializeField]
    private GameObject _loadingScreen;
	private static bool _didRestart;
    private static MissionInfo _currentInfo;

    public int CurrentMission
	{
		get { return _mission; }
        set { _mission = value; }
	}

    public bool DidRestart
    {
        get { return _didRestart; }
        set { _didRestart = value; }
    }
    
    public int CurrentPlane
    {
        get { return _plane; }
        set { _plane = value; }
    }

    public bool TutorialCompleted {
        get {
            // A missing key reads as 0, so a fresh install counts as not completed.
            return PlayerPrefs.GetInt (TUTORIAL_SAVE_KEY) == 1;
        }
        set { 
            PlayerPrefs.SetInt (TUTORIAL_SAVE_KEY, value ? 1 : 0);
        }
    }

    public MissionInfo CurrentMissionInfo
    {
        get { return _currentInfo; }
        set { _currentInfo = value; }
    }

    public GameProgress GetProgress()
    {
        return GetComponent<GameProgress>();
    }

    public int Victories
    {
        get
        {
            return _victories;
        }
        set
        {
            // Each assignment also saves the count. Resetting it to 0 in the rate-us popups is
            // therefore stored as well.
            _victories = value;
            PlayerPrefsHelper.SetVictories(_victories);
        }
    }

    void Awake()
    {
        // Implement a singleton pattern
        if (FindObjectsOfType<GameManager>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);

            _mission = _startingMission;
            _plane = _startingPlane;
            // The starting info is always list entry 0, whatever _startingMission holds.
            _currentInfo = GetComponent<MissionInfoManager>()._missionInfos[0];
            // Assigned through the property, so the loaded count is written straight back to
            // PlayerPrefs.
            Victories = PlayerPrefsHelper.GetVictories();
        }
    }

    public void PlayFreeFlight(int mission)
    {
        _mission = mission;
        // The mission number is used directly as a list index. NextMission instead looks a mission
        // up by its _id.
        _currentInfo = GetComponent<MissionInfoManager>()._missionInfos[_mission];
        PlayMission();
    }

    public void PlayMission()
	{
		// PlayMission and GoToHangar clear the restart flag and RestartMission sets it, each
		// before starting the load.
		_didRestart = false;
		LoadingScreen.instance.Load(_gameSceneName);
        // The time scale is reset after the load starts, so a game paused by PauseGame runs again
        // in the new scene.
        UnpauseGame();
    }

	public void RestartMission() {
		_didRestart = true;
        LoadingScreen.instance.Load(_gameSceneName);
        UnpauseGame();
    }

	public void NextMission()
	{
        MissionInfoManager infoManager = GetComponent<MissionInfoManager>();
        // GetMissionInfoIndex returns 0 when the id is not found.
        int index = infoManager.GetMissionInfoIndex(_mission);
        int missionPerPlane = 10;

        // The player goes to the hangar only when the position is a multiple of 10. Position 7
        // plays position 8, while positions 10 and 0 go to the hangar. With MissionButtonsArea's
        // layout of plane*10+1, plane 0 uses positions 1 to 10, so position 10 is its last
        // mission.
        if (index % missionPerPlane != 0) {
            CurrentMissionInfo =  infoManager._missionInfos[index+1];
            // The id is taken from the new info, so _mission and CurrentMissionInfo stay matched.
            _mission = CurrentMissionInfo._id;
            PlayMission();
        }
        else {
            GoToHangar();
        }
	}

    public void GoToHangar()
    {
        _didRestart = false;
        LoadingScreen.instance.Load(_menuSceneName);
        UnpauseGame();
    }

    public void PauseGame()
    {
        // A time scale of 0 freezes scaled time. UnpauseGame, and every load started here, set it
        // back to 1.
        Time.timeScale = 0;
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1;
    }
}
