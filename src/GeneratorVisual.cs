/*
 * One tier's look for a generator: a sprite and a display name.
 */
using UnityEngine;

[System.Serializable]
public class GeneratorVisual
{
    public Sprite image;
    public string name;
}
