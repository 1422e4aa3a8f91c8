/*
 * Holds one generator's tuning as an editor-created asset: cost and growth for the price formulas,
 * production, multiplier step and factor, and the subscriber count that unlocks it.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "View Generator Info", menuName = "IdleElements/View Generator Info")]
public class ViewGeneratorInfo : SerializedScriptableObject
{
    public double baseCost;
    public double baseProduction;
    [Tooltip("The rate at which the cost is calculated. E.g. cost to buy = rateOfGrowth * previous cost")]
    public double rateOfGrowth;
    [Tooltip("How often the production is added to currency")]
    public float tickTime = .5f;
    /// <summary>
    /// Level step; each whole step multiplies production by StaticMultiplierValue and advances the
    /// visual tier.
    /// </summary>
    public int MultiplierAtLevel;
    public float StaticMultiplierValue;

    [DictionaryDrawerSettings(IsReadOnly = false, KeyLabel = "Level", ValueLabel = "Multiplier rate for that level")]
    public Dictionary<int, double> MultiplierAtLevelValues;

    public int SubscribersNeededToUnlock;
}
