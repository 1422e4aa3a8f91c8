/*
 * Holds the player scene state as one PlayerPrefs integer and announces each write through a
 * static event; the first instance persists across scene loads and later copies destroy
 * themselves.
 */
using System;
using UnityEngine;

public class PlayerSceneStateChecker : MonoBehaviour
{
    public enum PlayerSceneStates
    {
        stats,
        customise,
        startingCustomise
    }

    public static PlayerSceneStateChecker instance;
    public static event System.Action StateChanged;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;

            // Without the firstLoad key the scene starts in startingCustomise, otherwise in stats.
            if (PlayerPrefs.HasKey("firstLoad"))
            {
                SetState(PlayerSceneStates.stats);
            }
            else
            {
                SetState(PlayerSceneStates.startingCustomise);
                PlayerPrefsX.SetBool("firstLoad", false);
            }
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
    public PlayerSceneStates checkState()
    {
        // The stored int is cast straight to the enum, so reordering the enum changes what saved
        // values mean.
        return (PlayerSceneStates)PlayerPrefs.GetInt("PlayerSceneState");
    }
    public void SetState(PlayerSceneStates _state)
    {
        Debug.Log("setting state");
        PlayerPrefs.SetInt("PlayerSceneState", (int)_state);

        if (StateChanged != null)
        {
            StateChanged();
        }
    }
    

    

}
