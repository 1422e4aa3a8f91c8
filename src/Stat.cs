/*
 * Asset holding one int stat; PlayerFightStatsCalculator reads its CurrentValue.
 */
using UnityEngine;

[CreateAssetMenu]
public class Stat : ScriptableObject
{
    public int CurrentValue;
}
