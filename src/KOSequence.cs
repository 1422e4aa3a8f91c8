/*
 * Plays a knockout banner. Time slows to a fifth, K and then O slam in, and normal speed returns;
 * HideAll clears both for a replay.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

public class KOSequence : MonoBehaviour {
    [SerializeField] private SlamDownText _k;
    [SerializeField] private SlamDownText _o;

    public void OnPlayAgain() {
        HideAll();
    }
    
    [Button("Do K.O sequence", ButtonSizes.Small)]
    private void DoSequence() {
        StartCoroutine(KnockoutSequence());
    }

    public IEnumerator KnockoutSequence() {
        // New tweens ignore the slowed time scale, and the pause counts real seconds.
        DOTween.defaultTimeScaleIndependent = true;
        Time.timeScale = 0.2f;
        yield return StartCoroutine(_k.DoSequence());
        yield return new WaitForSecondsRealtime(1f);
        yield return StartCoroutine(_o.DoSequence());
        DOTween.defaultTimeScaleIndependent = false;
        Time.timeScale = 1f;
    }

    public void HideAll() {
        _k.Hide();
        _o.Hide();
    }
}
