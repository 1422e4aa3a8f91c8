/*
 * Shows the opponent's flag image only in PvP mode, refreshed every time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class PvpFlag : MonoBehaviour
{
    [SerializeField] Image _flag;
    void OnEnable()
    {
        _flag.enabled = Gamecontroller.Instance.IsPvp;
        if(Gamecontroller.Instance.IsPvp)
        {
            _flag.sprite = Gamecontroller.Instance.OpponentFlag;
        }
    }
}
