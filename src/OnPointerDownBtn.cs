/*
 * Raises the configured events when the pointer goes down on this object, optionally shrinking it
 * while pressed and restoring it on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnPointerDownBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private bool _shrinkOnPress;
    [SerializeField] private UnityEvent OnPointerDownEvents;
    private Vector3 _startingScale;

    private void Awake()
    {
        // The scale is captured once, so press and release work from the original size and
        // repeated presses do not compound.
        _startingScale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_shrinkOnPress)
        {
            transform.localScale = _startingScale * 0.9f;
        }

        OnPointerDownEvents.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_shrinkOnPress)
        {
            transform.localScale = _startingScale;
        }
    }
}
