/*
 * Points the mission buttons at the missions of the selected plane and resizes the first child to
 * match. For plane 5 with goldenVehicleExists set, the child widens, goldenLevels appears and
 * every button gets consecutive list entries from 55 on. Any other plane refreshes
 * nonGoldLevelAmount buttons starting at plane × nonGoldLevelAmount + 1.
 */
using UnityEngine;

public class MissionButtonsArea : MonoBehaviour
{
    public GameManager _gameManager;
	public MissionInfoManager _missionInfoManager;
	public MissionButton[] _buttons;
    public GameObject goldenLevels;
	public int nonGoldLevelAmount = 10;
    public bool goldenVehicleExists = true;

    private void OnEnable()
    {
        UpdateButtons();
    }

    public void UpdateButtons()
    {
        // Replaces any Inspector reference with the first MissionInfoManager found.
        _missionInfoManager = FindObjectOfType<MissionInfoManager>();
        if (_gameManager.CurrentPlane == 5 && goldenVehicleExists) { //Updates the menu to show the golden area
            // Golden mode makes the first child 18700 wide, normal mode 3800; both are 304 high.
            transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(18700f, 304f);
            goldenLevels.SetActive(true);
            int offset = 55;
            for (int i = 0; i < _buttons.Length; i++)
            {
                // Button i gets entry 55+i, so n buttons need entries 55 to 54+n.
                _buttons[i]._missionInfo = _missionInfoManager._missionInfos[offset + i];
                _buttons[i].UpdateButton();
            }
        }
        else { //Updates the non golden levels
            transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(3800f, 304f);
            goldenLevels.SetActive(false);
            // Plane 2 with 10 levels gives offset 21, filling the buttons from entries 21 to 30.
            // Entry 0 is never placed here.
            int offset = CalculateMissionOffset();

            // Only the first nonGoldLevelAmount buttons are refreshed, so _buttons must hold at
            // least that many.
            for (int i = 0; i < nonGoldLevelAmount; i++)
            {
                _buttons[i]._missionInfo = _missionInfoManager._missionInfos[offset + i];
                _buttons[i].UpdateButton();
            }
        }        
    }

    private int CalculateMissionOffset()
    {
            return _gameManager.CurrentPlane * nonGoldLevelAmount + 1;
    }
}
