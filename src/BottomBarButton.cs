/*
 * Shows or hides one tab's content object and tints the button's icon and label with the given
 * color.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class BottomBarButton : MonoBehaviour
{
    [SerializeField] GameObject _tab;
    [SerializeField] TextMeshProUGUI _label;
    [SerializeField] Image _icon;

    public void SetNewActiveState(bool isActive, Color newColor)
    {
        _icon.color = newColor;
        _label.color = newColor;
        _tab.SetActive(isActive);
    }
}
