/*
 * Single shared subscriber count, stored as a long; adding raises the static ValuesUpdated event,
 * which is separate from CurrencyController's event of the same name.
 */
using UnityEngine;

public class SubscriberController : MonoBehaviour
{
    public static SubscriberController instance;

    public static event System.Action ValuesUpdated;

    public long SubscriberValue { get; private set; }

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

    public bool HasEnough(long amount)
    {
        return SubscriberValue >= amount;
    }

    /// <summary>
    /// The only method here that changes the count.
    /// </summary>
    public void AddSubscribers(long amount)
    {
        SubscriberValue += amount;
        ValuesUpdated?.Invoke();
    }
}
