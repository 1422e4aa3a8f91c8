/*
 * Asset pairing an index and a name with a sprite, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShareDataItem", menuName = "ShareData")]
public class ShareDataItem : ScriptableObject
{

    public int index;
    public string _name;
    public Sprite sprite;

}
