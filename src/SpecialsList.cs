/*
 * Holds the list of specials and the player's chosen one, saved in PlayerPrefs as the enum name.
 * Setting the choice fires OnSpecialChanged.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Specials/List")]
public class SpecialsList : ScriptableObject
{
    [SerializeField] List<SpecialMoveData> _specials;

    public List<SpecialMoveData> List { get { return _specials; } }

    /// <summary>
    /// Defaults to a no-op so that the setter can invoke it without a null check.
    /// </summary>
    public System.Action OnSpecialChanged = () => { };

    public SpecialMoveData PlayerSelection
    {
        set
        {
            PlayerPrefs.SetString("specialSelected", value.EnumType.ToString());

            OnSpecialChanged();
        }

        get
        {
            // With nothing saved, the default is the first asset's name rather than its enum
            // string, so a match depends on the two being equal.
            string savedEnumString = PlayerPrefs.GetString("specialSelected", _specials[0].name);

            SpecialMoveData foundSpecial = _specials.Find(s => s.EnumType.ToString() == savedEnumString);

            if (foundSpecial != null)
            {
                Debug.Log("found special.");
            }

            // Falls back to the first special when nothing matches. An empty list throws here and
            // in the default above.
            return foundSpecial ?? _specials[0];
        }
    }

}
