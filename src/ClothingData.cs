/*
 * Clothing item asset; UnboxingManager.NewUnbox flips its unlocked flag to true.
 */
using UnityEngine;

[CreateAssetMenu]
public class ClothingData : ScriptableObject
{
    public bool isUnlocked;
}
