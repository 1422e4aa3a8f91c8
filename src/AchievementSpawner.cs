using System.Collections.Generic;
using UnityEngine;

public class AchievementSpawner : MonoBehaviour
{
    public static AchievementSpawner instance;

    [System.Serializable]
    public class Achievement
    {
        public string id;
        public int target;
        public GameObject popup;
    }

    [SerializeField] private List<Achievement> _achievements;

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

    /// <summary>
    /// amount is the new total when isTotal, else it is added to the saved progress. The popup
    /// shows once, when the progress first reaches the target.
    /// </summary>
    public void CheckAchievement(string id, int amount, bool isTotal)
    {
        Achievement achievement = _achievements.Find(a => a.id == id);
        if (achievement == null)
        {
            return;
        }

        string key = "Achievement_" + id;
        int progress = isTotal ? amount : PlayerPrefs.GetInt(key, 0) + amount;
        PlayerPrefs.SetInt(key, progress);

        if (progress >= achievement.target && PlayerPrefs.GetInt(key + "_unlocked", 0) != 1)
        {
            PlayerPrefs.SetInt(key + "_unlocked", 1);
            achievement.popup.SetActive(true);
        }
    }
}
