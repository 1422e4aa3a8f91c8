/*
 * Copies the IntVar's value into this object's TextMeshPro text each time the object is enabled.
 * It does not refresh while the object stays enabled.
 */
using UnityEngine;
using TMPro;

public class DisplayInt : MonoBehaviour
{
    [SerializeField] IntVar _intTarget;

    private void OnEnable()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        var _boxDisplay = GetComponent<TextMeshProUGUI>();
        // Without a TextMeshProUGUI on this object, nothing is written.
        if (_boxDisplay != null)
        {
            _boxDisplay.text = _intTarget.Value.ToString();
        }
    }
}
