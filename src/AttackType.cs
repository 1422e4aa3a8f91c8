/// <summary>
/// Kinds of attack an Attack can carry; only Uppercut is defined.
/// </summary>
public enum AttackType
{
    Uppercut
}
