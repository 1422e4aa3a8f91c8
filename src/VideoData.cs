/*
 * One video entry: its level variable, name, generator info and sprite.
 */
using UnityEngine;

[System.Serializable]
public class VideoData
{
    public IntVar genLvl;
    public string genName;
    public ViewGeneratorInfo genInfo;
    public Sprite genSprite;
}
