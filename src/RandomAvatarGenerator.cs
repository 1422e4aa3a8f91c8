/*
 * Builds an avatar by taking a random entry from each configured list of skin colours and clothing
 * pieces.
 */
using System.Collections.Generic;
using UnityEngine;
public class RandomAvatarGenerator : MonoBehaviour
{
    [SerializeField] private AvatarData _overrideAvatar;
    [SerializeField] private SkinColorList _skinColorList;
    [SerializeField] private ClothingDataList _glovesList;
    [SerializeField] private ClothingDataList _hatsList;
    [SerializeField] private ClothingDataList _shortsList;
    [SerializeField] private ClothingDataList _bootsList;
    [SerializeField] private ClothingDataList _hairList;
    [SerializeField] private ClothingDataList _facialHairList;

    public AvatarData GetNewAvatar()
    {
        // A fresh instance is created first and is then replaced whenever an override avatar is
        // assigned.
        AvatarData avatarData = ScriptableObject.CreateInstance<AvatarData>();
        if(_overrideAvatar !=null)
        {
            // With an override set, every pick below is written into that override asset itself,
            // so repeated calls return the same object with new values.
            avatarData = _overrideAvatar;
        }
        // Each slot is filled by the Random() call on its own list.
        avatarData.SkinColorData = _skinColorList.List.Random();
        avatarData.GloveColor = _glovesList.List.Random();
        avatarData.Hat = _hatsList.List.Random();
        avatarData.Shorts = _shortsList.List.Random();
        avatarData.Boots = _bootsList.List.Random();
        avatarData.Hair = _hairList.List.Random();
        avatarData.FacialHair = _facialHairList.List.Random();

        return avatarData;
    }
}
