/*
 * Holds the player's currency in a single shared instance; every add or subtract raises the static
 * ValuesUpdated event so listeners can refresh.
 */
using UnityEngine;

public class CurrencyController : MonoBehaviour
{
    public static CurrencyController instance;

    public static event System.Action ValuesUpdated;

    public double CurrencyValue { get; private set; }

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

    public bool HasEnough(double amount)
    {
        return CurrencyValue >= amount;
    }

    public void AddCurrency(double amount)
    {
        CurrencyValue += amount;
        ValuesUpdated?.Invoke();
    }

    /// <summary>
    /// Does not check the balance; a larger amount leaves CurrencyValue negative.
    /// </summary>
    public void SubtractCurrency(double amount)
    {
        CurrencyValue -= amount;
        ValuesUpdated?.Invoke();
    }
}
