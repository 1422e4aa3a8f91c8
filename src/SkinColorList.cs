/*
 * Asset whose only field is a list of skin colour assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class SkinColorList : ScriptableObject
{
    public List<SkinColorData> List;
}
