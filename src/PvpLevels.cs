/*
 * Level table in which each LevelsList entry is the XP needed to pass that level. Entries are
 * summed cumulatively to map total XP to a 1-based level.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;


[CreateAssetMenu(menuName ="PvP/Levels")]
public class PvpLevels : ScriptableObject
{
    public List<int> LevelsList;

    [SerializeField] IntVar PlayerXp;

    [SerializeField] int _levelsToMake;

    [Button("Calculate Level XP")]
    void CalculateLevelXP()
    {
        LevelsList.Clear();

        for (int i = 0; i < _levelsToMake; i++)
        {
            // Each entry is 500 more than the previous one, and the first is 100 + 500, giving
            // 600, 1100, 1600 and so on.
            int lastLevelXp = i == 0 ?  100 : LevelsList[i - 1];
            int requiredXp = lastLevelXp + 500;
            LevelsList.Add(requiredXp);
        }
    }

    public int GetPlayerLevel()
    {
        return GetLevelForXp(PlayerXp.Value);
    }

    public int GetLevelForXp(int playerXp)
    {
        // Example with entries 600, 1100, 1600: 500 XP gives level 1, and 1000 XP gives level 2
        // because 1000 < 600 + 1100.
        int totalXp = 0;
        for (int i = 0; i < LevelsList.Count; i++)
        {
            totalXp += LevelsList[i];

            if (playerXp < totalXp)
            {
                return i + 1;
            }
            else if (i == LevelsList.Count - 1 && playerXp >= LevelsList[i])
            {
                return LevelsList.Count;
            }
        }

        // Reached only when LevelsList is empty.
        return -1;
    }

    public int GetMinXpForLevelIndex(int index)
    {
        int minXp = 0;

        // Sums the entries before index. With 600, 1100, index 2 gives 1700, which is the XP where
        // level 3 begins.
        for (int i = 0; i < index; i++)
        {
            minXp += LevelsList[i];
        }

        return minXp;
    }
}
