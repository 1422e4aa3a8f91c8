/*
 * Keeps this object's y and z fixed while copying the target's x every frame.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour
{
    [SerializeField]
    private Transform _target;

    void Update()
    {
        Vector3 tempPosition = transform.position;
        tempPosition.x = _target.position.x;
        transform.position = tempPosition;        
    }
}
