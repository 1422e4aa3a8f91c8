/*
 * Component whose Disable hides the whole GameObject it sits on.
 */
using UnityEngine;

public class AnimationSequencer : MonoBehaviour
{
    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
