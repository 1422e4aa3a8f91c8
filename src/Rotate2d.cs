/*
 * Spins the object about its z axis by a fixed angle each frame.
 */
using UnityEngine;
public class Rotate2d : MonoBehaviour
{
    [SerializeField] private float _rotatePerFrame;
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, _rotatePerFrame));
    }
}
