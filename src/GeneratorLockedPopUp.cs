/*
 * Single shared popup: OpenPopup puts the given boss name in its text and then shows the popup
 * object, so it appears with the new name already set.
 */
using UnityEngine;
using TMPro;

public class GeneratorLockedPopUp : MonoBehaviour
{
    public static GeneratorLockedPopUp instance;

    [SerializeField] private GameObject _popup;
    [SerializeField] private TextMeshProUGUI _bossNameText;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void OpenPopup(string bossName)
    {
        _bossNameText.text = bossName;
        _popup.SetActive(true);
    }
}
