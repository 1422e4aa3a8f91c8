/*
 * Tracks a fighter's health and flags: health starts from its stats source's StartingHealth in
 * Start, and damage lowers it.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour
{
    public enum SpecialMove
    {
        Gloves,
        Haymaker
    }

    [SerializeField] private FightStatsCalculator _statsCalculator;

    public float CurrentHealth { get; private set; }
    public bool IsUpperCutting { get; private set; }
    public bool IsSpecialReady { get; private set; }

    private void Start()
    {
        CurrentHealth = _statsCalculator.GetFighterStats().StartingHealth;
    }

    public void OnDamaged(Attack attack)
    {
        // Clamped at zero: 30 health hit for 45 ends at 0, not -15.
        CurrentHealth = Mathf.Max(0, CurrentHealth - attack.damage);
    }

    public void ForceSpecial()
    {
        IsSpecialReady = true;
    }
}
