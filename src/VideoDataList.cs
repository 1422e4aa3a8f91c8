/*
 * Asset listing video entries; GeneratorMaker makes one row per entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class VideoDataList : ScriptableObject
{
    public List<VideoData> videoDataList;
}
