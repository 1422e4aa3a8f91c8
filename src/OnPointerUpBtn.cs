/*
 * Runs the events set in the inspector whenever a pointer-up event reaches this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnPointerUpBtn : MonoBehaviour, IPointerUpHandler
{
    [SerializeField] private UnityEvent OnPointerUpEvents;

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPointerUpEvents.Invoke();
    }
}
