/*
 * Passes its press to the legends UI as btnIndex and shows a lock while its boss is an unbought
 * in-app purchase.
 */
using UnityEngine;

public class LegendCareerBtn : MonoBehaviour {
    public string Name;

    [SerializeField] private int btnIndex;

    public LegendPurchaseUI legendsUIScriptRef;

    public GameObject LockGraphic;
    public BossData BossData;

    public void OnButtonPressed() {
        legendsUIScriptRef.CharacterButtonPressed(btnIndex);
    }

    private void Start() {
        UpdateLockGraphic();
    }

    public void UpdateLockGraphic() {
        if(BossData.isIAP && !BossData.IsPurchased) {
            LockGraphic.SetActive(true);
        }

        else {
            LockGraphic.SetActive(false);
        }
    }

}
