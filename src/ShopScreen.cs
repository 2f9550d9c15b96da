/*
 * Fills the shop labels once at Start. Gold pack sizes go through Gold.Format and prices through
 * IAPManager.Format, all read from the assigned IAPManager. Hiding the shop also hides the
 * not-enough-gold notice, so the notice is gone when the shop next opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : MonoBehaviour
{
    /// <summary>
    /// Source of the pack sizes and prices; it must be assigned before Start runs.
    /// </summary>
    public IAPManager _IAPManager;
    public GoldLabel _goldLabel;
    public Text _smallGoldLabel;
    public Text _mediumGoldLabel;
    public Text _bigGoldLabel;
    public Text _smallMoneyLabel;
    public Text _mediumMoneyLabel;
    public Text _bigMoneyLabel;
    public Text _goldVehicleLabel;
    public GameObject _notEnoughGold;

    void Start()
    {
        // Start runs once per object, so reopening the shop keeps these texts as they were first
        // set.
        _smallGoldLabel.text = Gold.Format(_IAPManager.SmallGold);
        _mediumGoldLabel.text = Gold.Format(_IAPManager.MediumGold);
        _bigGoldLabel.text = Gold.Format(_IAPManager.BigGold);
        _smallMoneyLabel.text = IAPManager.Format(_IAPManager.SmallRealMoney);
        _mediumMoneyLabel.text = IAPManager.Format(_IAPManager.MediumRealMoney);
        _bigMoneyLabel.text = IAPManager.Format(_IAPManager.BigRealMoney);
        _goldVehicleLabel.text = IAPManager.Format(_IAPManager.GoldRealMoney);
    }

    private void OnDisable()
    {
        _notEnoughGold.SetActive(false);
    }
}
