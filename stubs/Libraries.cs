// Stand-ins for the outside libraries the game's scripts use, which are not on these machines: TMPro's
// TextMeshProUGUI, DG.Tweening's DOTween settings, Sirenix.OdinInspector's editor attributes (attributes
// only: the editor buttons they make are methods a host calls) and its dictionary-saving asset base,
// PlayerPrefsX and UnityEngine.UI.Extensions.HorizontalScrollSnap. Written from what the game calls.
using System;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
    }
}

namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool defaultTimeScaleIndependent;
    }
}

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Small }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name = null, ButtonSizes size = ButtonSizes.Small) { }
        public ButtonAttribute(ButtonSizes size) { }
    }

    public class ShowInInspectorAttribute : Attribute { }

    public class MinMaxSliderAttribute : Attribute
    {
        public MinMaxSliderAttribute(float minValue, float maxValue) { }
    }

    public class DictionaryDrawerSettings : Attribute
    {
        public bool IsReadOnly { get; set; }
        public string KeyLabel { get; set; }
        public string ValueLabel { get; set; }
    }

    /// <summary>An asset whose dictionaries the editor saves; the stand-in saves no assets.</summary>
    public abstract class SerializedScriptableObject : ScriptableObject { }
}

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public GameObject[] ChildObjects;
        public int CurrentPage;
    }
}

/// <summary>Bools kept in PlayerPrefs as the ints 1 and 0.</summary>
public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
    public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;
}
