using UnityEngine;

/// <summary>
/// For debugging only
/// </summary>
public class EditorShortcuts : MonoBehaviour
{
    [SerializeField] PlayerCombat _playerCombat;
    [SerializeField] PlayerCombat _enemyCombat;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            _playerCombat.ForceSpecial();
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            // The count is set before the hit, so it is already in place when OnDamaged runs.
            Gamecontroller.Instance.roundsLost = 2;
            Attack attackData = new Attack { attackType = AttackType.Uppercut, damage = 999999 };
            _playerCombat.OnDamaged(attackData);
        }
        else if (Input.GetKeyDown(KeyCode.K))
        {
            Gamecontroller.Instance.roundsWon = 2;

            Attack attackData = new Attack { attackType = AttackType.Uppercut, damage = 999999 };
            _enemyCombat.OnDamaged(attackData);
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            Attack attackData = new Attack { attackType = AttackType.Uppercut, damage = 999999 };
            _enemyCombat.OnDamaged(attackData);
        }
        else if (Input.GetKeyDown(KeyCode.O))
        {
            Attack attackData = new Attack { attackType = AttackType.Uppercut, damage = 999999 };
            _playerCombat.OnDamaged(attackData);
        }
    }
}
