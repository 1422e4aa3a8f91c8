/*
 * Opens the inspector-set URL via Application.OpenURL whenever Open is called.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
    [SerializeField] private string URL;

    public void Open()
    {
        Application.OpenURL(URL);
    }
}
