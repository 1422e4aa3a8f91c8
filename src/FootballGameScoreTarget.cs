/*
 * Defines a football reward tier: a score threshold, a reward sprite and text, and clothing
 * unlocked when the tier is claimed. The claimed flag persists in PlayerPrefs under a key built
 * from the asset name.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(menuName = "Football/Score Target")]
public class FootballGameScoreTarget : ScriptableObject
{
    public int ScoreTarget;
    public Sprite Reward;

    public string RewardText;

    public List<ClothingData> ClothingToUnlock = new List<ClothingData>();

    [ShowInInspector]
    public bool IsClaimed
    {
        // The key uses the asset name, so renaming the asset loses its saved state and two assets
        // with the same name share one state.
        get { return PlayerPrefs.GetInt("Football_claimed_" + name, 0) == 1; }
        set
        {
            // Only setting true unlocks clothing. Setting false, as ResetReward does, clears the
            // flag but leaves the items unlocked.
            if (value == true)
            {
                foreach (ClothingData cloathing in ClothingToUnlock)
                {
                    cloathing.isUnlocked = true;
                }
            }

            PlayerPrefs.SetInt("Football_claimed_" + name, value ? 1 : 0);
        }
    }

    [Button("Reset Reward state")]
    void ResetReward()
    {
        IsClaimed = false;
    }
}
