/*
 * Asset listing clothing items; UnboxingManager picks locked ones from it.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ClothingDataList : ScriptableObject
{
    public List<ClothingData> List;
}
