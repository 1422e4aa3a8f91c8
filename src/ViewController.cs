/*
 * Single shared adder of views into a FloatVar asset; the float amount is widened to the asset's
 * double.
 */
using UnityEngine;

public class ViewController : MonoBehaviour
{
    public static ViewController instance;

    [SerializeField] private FloatVar _views;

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

    public void AddView(float amount)
    {
        _views.DValue += amount;
    }
}
