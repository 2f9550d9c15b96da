/*
 * Tints the label with the button's pressed colour while this component is enabled and restores
 * the normal colour when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHighlight : MonoBehaviour
{
    public Text _text;
    public Button _button;

    private void OnEnable()
    {
        _text.color = _button.colors.pressedColor;
    }

    private void OnDisable()
    {
        _text.color = _button.colors.normalColor;
    }
}
