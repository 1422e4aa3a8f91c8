/*
 * Remembers the pressed legend's index and shows that legend's name; the index must be valid for
 * _legends or the list lookup throws.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LegendPurchaseUI : MonoBehaviour
{
    [SerializeField] private List<LegendCareerBtn> _legends;
    [SerializeField] private TextMeshProUGUI _nameText;

    public int SelectedIndex { get; private set; }

    public void CharacterButtonPressed(int index)
    {
        SelectedIndex = index;
        _nameText.text = _legends[index].Name;
    }
}
