/*
 * Hooks the button's click to ProgressController, so each tap adds progress points.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapperButtonAlt : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            click();
        });
    }

    public void click(){
        ProgressController.instance.OnClickerButtonClick();
    }
}
