/*
 * Derives enemy stats from the player's: attack speed and dizzy time are copied, and the other
 * numeric stats are each scaled by a separate random factor between 90% and 100%. The special move
 * is always Gloves.
 */
using UnityEngine;

public class NormalFightStatsCalculator : FightStatsCalculator
{
    /// <summary>
    /// Float Random.Range includes both ends, so each factor lies in [0.9, 1]; for example, player
    /// health 100 gives enemy health from 90 to 100.
    /// </summary>
    private const float _minPercent = 0.9f;
    private const float _maxPercent = 1f;

    [SerializeField] private PlayerFightStatsCalculator _playerStats;
    [SerializeField] private FighterStats _newFighterStats;
    public int LastDefeatedBossIndex { get; private set; }

    public override FighterStats GetFighterStats()
    {
        return CalculateFromPlayer();
    }

    private FighterStats CalculateFromPlayer()
    {
        var playerStats = _playerStats.GetFighterStats();

        var newStats = new FighterStats()
        {
            AttackSpeed = playerStats.AttackSpeed,
            DizzyTimeInSec = playerStats.DizzyTimeInSec,
            StartingStamina = playerStats.StartingStamina * Random.Range(_minPercent, _maxPercent),
            PunchDamage = playerStats.PunchDamage * Random.Range(_minPercent, _maxPercent),
            StaminaRegenPerSec = playerStats.StaminaRegenPerSec * Random.Range(_minPercent, _maxPercent),
            StartingHealth = playerStats.StartingHealth * Random.Range(_minPercent, _maxPercent),
            UppercutDamage = playerStats.UppercutDamage * Random.Range(_minPercent, _maxPercent),
            SpecialMove = PlayerCombat.SpecialMove.Gloves
        };

        return newStats;
    }
}
