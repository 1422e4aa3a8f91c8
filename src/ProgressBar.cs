using UnityEngine;
using UnityEngine.UI;
using TMPro;


///<summary>
/// This script takes care of any and all UI when it comes to the progress bar only.
/// It is to be paired with the ProgressController.cs script on the same GameObject.
///</summary>
public class ProgressBar : MonoBehaviour
{
    [SerializeField] Image barFill;
    [SerializeField] TextMeshProUGUI DisplayText;

    void Start()
    {
        ProgressController.ValuesUpdated += UpdateBar;
        UpdateBar();
    }

    void UpdateBar() {
        // getPercentage returns 0 to 100, but fillAmount takes 0 to 1.
        barFill.fillAmount = ProgressController.instance.getPercentage()/100f;
        DisplayText.text = ProgressController.instance.getString();
    }

    void OnDestroy() {
        // This unsubscribes from the static event so a destroyed bar is not updated.
        ProgressController.ValuesUpdated -= UpdateBar;
    }
}
