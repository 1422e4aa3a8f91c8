/*
 * Keeps one controller alive across scene loads to carry fight setup: round counts, picked bosses,
 * exhibition and PvP settings and the opponent flag. The first instance survives loads; later
 * copies destroy their own object, so a scene that also holds one keeps the first one's values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scene loads: carries the fight setup from one scene to the next.
/// </summary>
public class Gamecontroller : MonoBehaviour
{
    public static Gamecontroller Instance;

    public int roundsWon;
    public int roundsLost;
    public int BossIndexAPicked;
    public int BossIndexBPicked;
    public bool _IsExhibitionMatch;
    public bool IsPvp;
    public BossData BossOverride;
    public Sprite OpponentFlag;
    public int PvpRounds;
    public int PvpXpReward;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadScene(SceneField scene)
    {
        SceneManager.LoadScene(scene.SceneName);
    }

    /// <summary>
    /// Clears only the round counts; bosses and PvP settings stay.
    /// </summary>
    public void ResetController()
    {
        roundsWon = 0;
        roundsLost = 0;
    }

    public void SetPvpOpponent(BossData opponent, int rounds, int xpReward)
    {
        BossOverride = opponent;
        IsPvp = true;
        PvpRounds = rounds;
        PvpXpReward = xpReward;
    }
}
