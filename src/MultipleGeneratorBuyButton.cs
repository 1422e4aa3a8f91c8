/*
 * Cycles a buy amount shared by all instances, since displayType is static, and tells listeners
 * through the static OnValueUpdated event after each click.
 */
using UnityEngine;

public class MultipleGeneratorBuyButton : MonoBehaviour
{
    public enum NumberOfGenerators
    {
        one,
        ten,
        hundred,
        max
    }

    public static NumberOfGenerators displayType;

    public static event System.Action OnValueUpdated;

    /// <summary>
    /// Steps one, ten, hundred, max, then back to one.
    /// </summary>
    public void OnClick()
    {
        if (displayType == NumberOfGenerators.max)
        {
            displayType = NumberOfGenerators.one;
        }
        else
        {
            // Relies on the enum's declared order.
            displayType++;
        }

        OnValueUpdated?.Invoke();
    }
}
