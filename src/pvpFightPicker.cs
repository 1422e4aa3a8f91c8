using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a made-up rival for a PvP match from one real boss's AI plus generated name, stats,
/// avatar and flag.
/// </summary>
public class pvpFightPicker : MonoBehaviour {
    [SerializeField]
    private List<BossData> _allBosses;

    [SerializeField]
    private PlayerFightStatsCalculator _playerFightStatsCalculator;

    [SerializeField]
    private RandomAvatarGenerator _randomAvatarGenerator;

    [SerializeField]
    private RandomNameGenerator _nameGenerator;

    [SerializeField]
    private FlagPicker _flagPicker;

    [SerializeField]
    private GameObject _loader;
    private BossData _player;
    private BossData _opponentFighterData;

    public void OnFightPressed() {
        // The seed is drawn from the whole int range of the current random state, then reseeds it.
        var seed = Random.Range(int.MinValue, int.MaxValue);
        Random.InitState(seed);
        BossData randomOpponent = _allBosses.Random();

        //store/set the opponent generated name/stats/Ai/avatar to be used next game and match 
        AISettings aiData = randomOpponent.AiSettings;
        // A fresh runtime instance, so the stored boss assets are never overwritten.
        BossData newOpponentBossData = ScriptableObject.CreateInstance<BossData>();
        newOpponentBossData.name = _nameGenerator.GetNewName();
        newOpponentBossData.FighterStats = _playerFightStatsCalculator.GetFighterStats();
        newOpponentBossData.AiSettings = aiData;
        newOpponentBossData.AvatarData = _randomAvatarGenerator.GetNewAvatar();
        Gamecontroller.Instance.SetPvpOpponent(newOpponentBossData, 3, 300);
        Gamecontroller.Instance.OpponentFlag = _flagPicker.GetFlag();
        // Turned on last, after the opponent is fully set.
        _loader.SetActive(true);
    }
}
