/*
 * Single shared fight object holding the reward; UnPauseFight restores normal time by setting
 * Time.timeScale back to 1.
 */
using UnityEngine;

public class FightController : MonoBehaviour
{
    public static FightController Instance;

    public Reward Reward;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void UnPauseFight()
    {
        Time.timeScale = 1f;
    }
}
