/*
 * Asset for one boss: its fight stats, AI tuning, look and picture, with purchased and defeated
 * flags kept in PlayerPrefs.
 */
using UnityEngine;

[CreateAssetMenu]
public class BossData : ScriptableObject
{
    public FighterStats FighterStats;
    public AISettings AiSettings;
    public AvatarData AvatarData;
    public Sprite stillSprite;
    public bool isIAP;

    /// <summary>
    /// Saved by the asset name, so renaming the asset resets it.
    /// </summary>
    public bool IsPurchased
    {
        get { return PlayerPrefs.GetInt("Boss_purchased_" + name, 0) == 1; }
        set { PlayerPrefs.SetInt("Boss_purchased_" + name, value ? 1 : 0); }
    }

    /// <summary>
    /// Same scheme under a separate key; any stored value other than 1 reads as false.
    /// </summary>
    public bool IsDefeated
    {
        get { return PlayerPrefs.GetInt("Boss_defeated_" + name, 0) == 1; }
        set { PlayerPrefs.SetInt("Boss_defeated_" + name, value ? 1 : 0); }
    }
}
