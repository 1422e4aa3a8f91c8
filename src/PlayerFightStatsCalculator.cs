/*
 * Builds the player's FighterStats from stat assets by position; fields left unmapped, such as
 * UppercutDamage and DizzyTimeInSec, stay zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerFightStatsCalculator : FightStatsCalculator
{
    /// <summary>
    /// In StatCardUI's order: power, stamina, health, recovery, agility.
    /// </summary>
    [SerializeField] private List<Stat> _stats;

    public override FighterStats GetFighterStats()
    {
        // Needs at least five entries, and makes a fresh object on each call.
        return new FighterStats
        {
            PunchDamage = _stats[0].CurrentValue,
            StartingStamina = _stats[1].CurrentValue,
            StartingHealth = _stats[2].CurrentValue,
            StaminaRegenPerSec = _stats[3].CurrentValue,
            AttackSpeed = _stats[4].CurrentValue
        };
    }
}
