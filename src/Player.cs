/*
 * Exposes the player as a damage target by forwarding hits to its combat component and reading
 * uppercut and health state from it.
 */
using UnityEngine;

public class Player : MonoBehaviour, IDamageable
{
    [SerializeField] private PlayerCombat _combatController;

    public bool IsUppercutting => _combatController.IsUpperCutting;
    public float CurrentHealth => _combatController.CurrentHealth;

    public void TakeDamage(Attack attack)
    {
        _combatController.OnDamaged(attack);
    }
}
