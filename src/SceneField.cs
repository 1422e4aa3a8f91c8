/*
 * Serializable wrapper exposing a scene name read-only for SceneManager loads.
 */
using UnityEngine;

[System.Serializable]
public class SceneField
{
    [SerializeField] private string _sceneName;

    public string SceneName
    {
        get { return _sceneName; }
    }
}
