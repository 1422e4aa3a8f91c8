using UnityEngine;
using UnityEngine.UI;

public class IntCounter : MonoBehaviour {
 
    [SerializeField] private IntVar _intToWatch;
    private Text _text;

    private void Awake() {
        _text = GetComponent<Text>();
        // The text stays subscribed even while disabled, until it is destroyed. OnEnable covers the
        // value present on first show.
        _intToWatch.OnChange += UpdateCounter;
    }

    private void OnDestroy() {
        _intToWatch.OnChange -= UpdateCounter;
    }

    private void OnEnable() {
        UpdateCounter();
    }

    private void UpdateCounter() {
        // Large counts are read from LValue when ConvertToLong is set.
        if (_intToWatch.ConvertToLong) {
            _text.text = _intToWatch.LValue.ToString();
            return;
        }
        _text.text = _intToWatch.Value.ToString();
    }
}
