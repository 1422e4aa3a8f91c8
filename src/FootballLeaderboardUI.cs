/*
 * Shows a leaderboard of score targets, places the player's row by their saved high score, and
 * offers rewards for beaten targets. On each enable, and again after rewards finish unboxing, it
 * recomputes the claimable rewards first and then inserts the player row. Each row is found by
 * child index under the content transform: child 1 holds the name, child 2 the score and child 3
 * the loot box.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FootballLeaderboardUI : MonoBehaviour
{
    [SerializeField]
    private Transform _playerEntry;

    [SerializeField]
    private TextMeshProUGUI _playerNameText;

    [SerializeField]
    private TextMeshProUGUI _playerScoreText;

    [SerializeField]
    private List<FootballGameScoreTarget> _leaderboardEntries;

    [SerializeField]
    private Transform _leaderboardContent;

    [SerializeField]
    private GameObject _collectBtn, _noCollectBtns;

    public StringVar playerName;
    public ClothingDataList FootballGloves;
    public FootballGameScoreTarget AllCompleteReward;

    private List<FootballGameScoreTarget> _claimableRewards = new List<FootballGameScoreTarget>();
    /// <summary>
    /// Read from PlayerPrefs on every access, defaulting to 0, so a new high score shows on the
    /// next repopulate.
    /// </summary>
    private int _playerHighscore => PlayerPrefs.GetInt(Constants.PrefKeys.Ints.FootballHighScore, 0);

    private void OnEnable()
    {
        PopulateScoreboard();
    }

    public void PopulateScoreboard()
    {
        UpdateLootBoxStates();
        InsertPlayer();
    }

    private void UpdateLootBoxStates()
    {
        _claimableRewards.Clear();
        // Moving the player row to the end first keeps GetChild(i) below on leaderboard rows;
        // InsertPlayer later moves it back into rank.
        _playerEntry.SetSiblingIndex(_leaderboardContent.childCount - 1);
        bool canClaimAll = false;

        for (var i = 0; i < _leaderboardEntries.Count; i++)
        {
            var lootbox = _leaderboardContent.GetChild(i).GetChild(3);
            lootbox.GetComponent<CanvasGroup>().alpha = _leaderboardEntries[i].IsClaimed ? 0.2f : 1;

            // The comparison is strict, so equalling a target neither makes its reward claimable
            // nor ranks the player above it.
            if (_playerHighscore > _leaderboardEntries[i].ScoreTarget
                && !_leaderboardEntries[i].IsClaimed)
            {
                _claimableRewards.Add(_leaderboardEntries[i]);
                // Beating the first entry's target also queues the all-complete reward, added once
                // after the per-entry rewards.
                if(i == 0)
                {
                    canClaimAll = true;
                }
            }
        }

        if (canClaimAll)
        {
            _claimableRewards.Add(AllCompleteReward);
        }

        _collectBtn.SetActive(_claimableRewards.Count > 0);
        _noCollectBtns.SetActive(_claimableRewards.Count == 0);
    }

    private void InsertPlayer()
    {
        _playerNameText.text = $"{_leaderboardEntries.Count + 1}. {playerName.Value}";
        _playerScoreText.text = _playerHighscore.ToString();

        // Example: high score 500 and targets 1000, 400, 200 make entry 1 the first beaten, so the
        // player row moves to index 1 as "2." and children 2 and 3 become "3." and "4."; with none
        // beaten the player stays last.
        for (var i = 0; i < _leaderboardEntries.Count; i++)
        {
            if (_playerHighscore > _leaderboardEntries[i].ScoreTarget)
            {
                _playerEntry.SetSiblingIndex(i);
                _playerNameText.text = $"{i + 1}. {playerName.Value}";

                for (var k = i; k < _leaderboardEntries.Count; k++)
                {
                    var upNameText = $"{k + 2}. {_leaderboardEntries[k].name}";
                    _leaderboardContent.GetChild(k + 1).GetChild(1).GetComponent<TextMeshProUGUI>().text = upNameText;
                }

                break;
            }
        }
    }

    public void ClaimRewards()
    {
        if (_claimableRewards.Count > 0)
        {
            // The callback repopulates, so claim states and buttons refresh once unboxing
            // completes.
            UnboxingManager.instance.DoUnboxForFootbalReward(_claimableRewards, OnAllRewardsUnboxed);
        }
    }

    private void OnAllRewardsUnboxed()
    {
        PopulateScoreboard();
    }

    /// <summary>
    /// Inspector button that writes each entry's name and target into its row, numbered in list
    /// order.
    /// </summary>
    [Button("Build leaderboard")]
    private void BuildLeaderboard()
    {
        for (var i = 0; i < _leaderboardEntries.Count; i++)
        {
            var nameText = $"{i + 1}. {_leaderboardEntries[i].name}";
            _leaderboardContent.GetChild(i).GetChild(1).GetComponent<TextMeshProUGUI>().text = nameText;
            _leaderboardContent.GetChild(i).GetChild(2).GetComponent<TextMeshProUGUI>().text = _leaderboardEntries[i].ScoreTarget.ToString();
        }
    }

    public void OnCollectPressed()
    {
        // Independent of the claimable list: it saves a flag and unboxes the glove set.
        PlayerPrefsX.SetBool(Constants.PrefKeys.Bools.HasRecievedFootballGameLootbox, true);
        UnboxingManager.instance.NewUnbox(FootballGloves,true);
    }
}
