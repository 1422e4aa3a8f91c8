/*
 * Describes a special move with its icon, enum value and required level. The move counts as
 * available once the player's level from the linked PvpLevels reaches LevelRequired.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(menuName = "Specials/New")]
public class SpecialMoveData : ScriptableObject
{
    public Sprite Icon;
    public PlayerCombat.SpecialMove EnumType;
    public int LevelRequired;

    [SerializeField] PvpLevels _levels;

    public bool IsAvailable { get { return _levels.GetPlayerLevel() >= LevelRequired; } }
}
