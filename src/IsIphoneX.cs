using UnityEngine;

public class IsIphoneX : MonoBehaviour
{
    public static IsIphoneX instance;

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

    /// <summary>
    /// True for a screen at least twice as tall as it is wide.
    /// </summary>
    public bool Check()
    {
        return Screen.height >= Screen.width * 2;
    }
}
