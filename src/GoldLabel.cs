/*
 * Keeps a Text showing the scene's Gold balance. It subscribes in Start, draws the current amount
 * once and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldLabel : MonoBehaviour
{
    public Gold _gold;

    private void Start()
    {
        // Any reference set in the Inspector is replaced by the first Gold found in the scene.
        _gold = FindObjectOfType<Gold>();
        _gold.AmountChanged += OnAmountChanged;
        OnAmountChanged(_gold.Amount);
    }

    private void OnDestroy()
    {
        _gold.AmountChanged -= OnAmountChanged;
    }

    private void OnAmountChanged(int amount)
    {
        // Reads the balance from _gold instead of the passed amount; after a change the two are
        // equal.
        GetComponent<Text>().text = Gold.Format(_gold.Amount);
    }
}
