using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    [SerializeField]
    private Transform _target;

    [SerializeField]
    private float _yOffset;

    private void Update()
    {
        // Reads the target every frame; _target must be assigned.
        var target = _target.position;
        target.y += _yOffset;

        transform.position = target;
    }
}
