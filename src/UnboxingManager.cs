using System.Collections.Generic;
using UnityEngine;

public class UnboxingManager : MonoBehaviour
{
    public static UnboxingManager instance;

    [SerializeField] private ClothingDataList _clothing;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void NewUnbox()
    {
        NewUnbox(_clothing, false);
    }

    /// <summary>
    /// Unlocks one random item of the list that is still locked; with none locked, nothing happens.
    /// </summary>
    public void NewUnbox(ClothingDataList list, bool fromReward)
    {
        List<ClothingData> locked = list.List.FindAll(item => item.isUnlocked == false);
        if (locked.Count == 0)
        {
            return;
        }

        locked.Random().isUnlocked = true;
    }

    /// <summary>
    /// Walks a copy, because the callback clears and refills the list it was given.
    /// </summary>
    public void DoUnboxForFootbalReward(List<FootballGameScoreTarget> targets, System.Action onComplete)
    {
        foreach (FootballGameScoreTarget target in new List<FootballGameScoreTarget>(targets))
        {
            target.IsClaimed = true;
        }

        onComplete();
    }
}
