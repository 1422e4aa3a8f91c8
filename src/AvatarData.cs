/*
 * Asset for a fighter's look: a skin colour and one clothing asset per slot.
 */
using UnityEngine;

[CreateAssetMenu]
public class AvatarData : ScriptableObject
{
    public SkinColorData SkinColorData;
    public ClothingData GloveColor;
    public ClothingData Hat;
    public ClothingData Shorts;
    public ClothingData Boots;
    public ClothingData Hair;
    public ClothingData FacialHair;
}
