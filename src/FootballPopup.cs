/*
 * Shows the popup container once, at start, when the view count exceeds 1 and the saved seen flag
 * is unset, then stores the flag so later starts skip it.
 */
using UnityEngine;

public class FootballPopup : MonoBehaviour
{
    [SerializeField]
    private GameObject _container;

    [SerializeField]
    private FloatVar _viewCount;

    private bool _hasSeenFootballPopup
    {
        get => PlayerPrefs.GetInt("footballminigamePopupSeen", 0) == 1;
        set => PlayerPrefs.SetInt("footballminigamePopupSeen", value == true ? 1 : 0);
    }

    private void Start()
    {
        print("viewcount: " + _viewCount.DValue);
        print("football popup: viewcount: " + (_viewCount.DValue > 1));
        if (_viewCount.DValue > 1 && !_hasSeenFootballPopup)
        {
            _container.SetActive(true);
            _hasSeenFootballPopup = true;
        }
    }
}
