/*
 * Shows or hides its _selected object on direct calls to SelectManually and DeselectManually.
 */
using UnityEngine;

public class BottomBarLoadSceneButton : MonoBehaviour
{
    [SerializeField] private GameObject _selected;

    public void SelectManually()
    {
        _selected.SetActive(true);
    }

    public void DeselectManually()
    {
        _selected.SetActive(false);
    }
}
