/// <summary>
/// Contract for anything that can receive an Attack through TakeDamage.
/// </summary>
public interface IDamageable
{
    void TakeDamage(Attack attack);
}
