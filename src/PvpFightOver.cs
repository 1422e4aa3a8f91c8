/*
 * Runs the post-fight rematch exchange against a simulated PvP opponent. Enabling resets both
 * rematch flags, hides the opponent indicators and starts a coroutine that decides, after a random
 * delay, whether the opponent accepts. The coroutine and the rematch button handler share those
 * two flags, and whichever of them finishes second loads the boss fight scene.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
public class PvpFightOver : MonoBehaviour
{
    [SerializeField] private GameObject _opponentRematchReady;
    [SerializeField] private GameObject _opponentLeft;
    [SerializeField] private float _rematchChance;
    [SerializeField] SceneField _bossFight;
    [SerializeField] TextMeshProUGUI _rematchText;
    [SerializeField] [MinMaxSlider(1, 5)] private Vector2 _opponentThinkingTimeRange;
    private BossData _currentEnemy;
    private bool _opponentWantsRematch = false;
    private bool _playerWantsRematch = false;
    void OnEnable()
    {
        _opponentWantsRematch = false;
        _playerWantsRematch = false;
        _opponentRematchReady.SetActive(false);
        _opponentLeft.SetActive(false);
        StartCoroutine(_fightOverSequence());
        // The enemy is captured here, on enable, so the rematch uses it even after the controller
        // is reset on the button press.
        _currentEnemy = Gamecontroller.Instance.BossOverride;
    }

    IEnumerator _fightOverSequence()
    {
        float opponentThinkingTime = Random.Range(_opponentThinkingTimeRange.x, _opponentThinkingTimeRange.y);
        yield return new WaitForSeconds(opponentThinkingTime);
        //check if opponent wants rematch
        _opponentWantsRematch = Random.Range(0f, 1f) < _rematchChance;
        // With _rematchChance at 0.3, any draw below 0.3 counts as acceptance, so about three
        // fights in ten offer a rematch.
        if(_opponentWantsRematch)
        {
            _opponentRematchReady.SetActive(true);
            // The player pressed first, so the scene loads here instead of in the button handler.
            if(_playerWantsRematch)
            {
                SceneManager.LoadScene(_bossFight.SceneName);
            }
        }
        else
        {
            _opponentLeft.SetActive(true);
        }
    }

    public void OnRematchPressed()
    {
        Gamecontroller.Instance.ResetController();
        Gamecontroller.Instance.SetPvpOpponent(_currentEnemy, 2, 300);

        // If the opponent already accepted, the scene loads at once; otherwise the flag leaves the
        // load to the coroutine.
        if (_opponentWantsRematch)
        {
            SceneManager.LoadScene(_bossFight.SceneName);
        }
        else
        {
            _playerWantsRematch = true;
            _rematchText.text = "Waiting for opponent...";
        }
    }
}
