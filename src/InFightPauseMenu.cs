/*
 * Runs the in-fight pause overlay. Continue unpauses the fight and hides the overlay, and rage
 * quit asks for confirmation first. Confirming clears both boss picks to -1 and loads the arcade
 * scene for exhibition matches or the career scene otherwise.
 */
using UnityEngine;

public class InFightPauseMenu : MonoBehaviour
{
    public GameObject pauseWindow;
    public GameObject rageQuitConfirmWindow;
    public LoadScene loadArcadeScene;
    public LoadScene loadCareerScene;

    void Start()
    {
        pauseWindow.SetActive(true);
        rageQuitConfirmWindow.SetActive(false);
    }

    public void OnContinuePressed()
    {
        FightController.Instance.UnPauseFight();
        this.gameObject.SetActive(false);
    }

    public void OnRageQuitPressed()
    {
        pauseWindow.SetActive(false);
        rageQuitConfirmWindow.SetActive(true);
    }

    public void OnConfirmRageQuit()
    {
        Debug.Log("!debug - Rage Quitting");
        Gamecontroller.Instance.BossIndexAPicked = -1;
        Gamecontroller.Instance.BossIndexBPicked = -1;
        if (Gamecontroller.Instance._IsExhibitionMatch)
        {
            loadArcadeScene.Load();
        }
        else
        {
            loadCareerScene.Load();
        }
    }

    public void OnDeclineRageQuit()
    {
        pauseWindow.SetActive(true);
        rageQuitConfirmWindow.SetActive(false);
    }
}
