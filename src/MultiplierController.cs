/*
 * Single shared holder of the tap multiplier, 1 unless set in the inspector; getTapMultiplier
 * returns it unchanged.
 */
using UnityEngine;

public class MultiplierController : MonoBehaviour
{
    public static MultiplierController instance;

    [SerializeField] private float _tapMultiplier = 1f;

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

    public float getTapMultiplier()
    {
        return _tapMultiplier;
    }
}
