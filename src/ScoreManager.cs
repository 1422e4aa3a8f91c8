/*
 * Keeps a running score in a text label, fades the instruction image out shortly after start, and
 * limits how often interstitial ads appear by tracking the time since the last one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	Coroutine Timer;
	public int Score;
	public TextMeshProUGUI scoreTxt;

	[SerializeField]
	private Image InstructionText;
	[SerializeField]
	private GameObject TapText;
	[SerializeField]
	private float _secondsBetweenAds;
	private float _lastAdWatchedTime;
	bool TimerStopped = false;

	private void Awake()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from",1f,"to", 0f, "time", 0.5f,"delay",1.5f, "OnUpdate", "FadeText", "OnComplete", "StartTimer"));
        SetTapTextActive(true);
        // Starting the clock here means no ad can appear sooner than _secondsBetweenAds after
        // load.
        _lastAdWatchedTime = Time.time;
	}
	
	void FadeText(float _a)
    {
		InstructionText.SetAlpha(_a);
	}

	public void AddScore(int num)
	{
		Score += num;
		scoreTxt.text = Score.ToString();
	}

	public void SetTapTextActive(bool isActive)
    {
		TapText.SetActive(isActive);
	}


	public void TryShowAd()
	{
		print("seconds between ads: "+(Time.time - _lastAdWatchedTime));
		// With a 60-second gap, a call 45 seconds after the last ad does nothing, while a call at
		// 61 seconds shows an ad and restarts the clock.
		if (Time.time - _lastAdWatchedTime >= _secondsBetweenAds)
        {
			AdController_General.instance.ShowInterstitial();
			_lastAdWatchedTime = Time.time;
        }
	}
}
