/*
 * Empty skin colour asset type that AvatarData and SkinColorList refer to.
 */
using UnityEngine;

[CreateAssetMenu]
public class SkinColorData : ScriptableObject
{
}
