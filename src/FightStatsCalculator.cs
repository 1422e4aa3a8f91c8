/*
 * Base for components supplying a fighter's stats, as PlayerCombat reads them.
 */
using UnityEngine;

public abstract class FightStatsCalculator : MonoBehaviour
{
    public abstract FighterStats GetFighterStats();
}
