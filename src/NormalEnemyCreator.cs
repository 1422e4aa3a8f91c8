/*
 * Configures an ordinary fight on wake: calculated stats and fixed AI settings fill the starting
 * data, the enemy is initialised from it, and a reward goes to the fight controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalEnemyCreator : MonoBehaviour
{
    [SerializeField] private NormalFightStatsCalculator _statsCalculator;
    [SerializeField] private BossData _startingStats;
    [SerializeField] private BossEnemy _normalEnemy;
    public List<Reward> _rewards = new List<Reward>();

    void Awake()
    {
        var newStats = _statsCalculator.GetFighterStats();
        _startingStats.FighterStats = newStats;

        var lastBossFoughtIndex = _statsCalculator.LastDefeatedBossIndex;
        // If the last defeated boss index is 2, this picks _rewards[3], so the list must reach
        // that index or the lookup throws.
        var rewardIndex = lastBossFoughtIndex + 1;

        var reward = _rewards[rewardIndex];

        var aiSettings = new AISettings()
        {
            AttackRate = 0.5f,
            ChanceBlock = 2,
            ChanceDizzyUppercut = 0,
            ChancePunch = 3,
            ChanceUppercut = 2,
            TimeBlocking = 0.3f
        };

        _startingStats.AiSettings = aiSettings;
        // Init runs only after both the stats and the AI settings have been written.
        _normalEnemy.Init(_startingStats);

        FightController.Instance.Reward = reward;
    }
}
