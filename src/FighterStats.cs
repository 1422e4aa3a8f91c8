/// <summary>
/// One fighter's numbers: health, stamina and regen, damages, attack speed, dizzy time, and special
/// move.
/// </summary>
[System.Serializable]
public class FighterStats
{
    public float AttackSpeed;
    public float DizzyTimeInSec;
    public float StartingStamina;
    public float PunchDamage;
    public float StaminaRegenPerSec;
    public float StartingHealth;
    public float UppercutDamage;
    public PlayerCombat.SpecialMove SpecialMove;
}
