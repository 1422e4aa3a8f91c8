/// <summary>
/// One hit's type and damage; PlayerCombat.OnDamaged subtracts the damage from health.
/// </summary>
public class Attack
{
    public AttackType attackType;
    public float damage;
}
