/*
 * Loads its assigned scene by name when Load is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    [SerializeField] private SceneField _scene;

    public void Load()
    {
        SceneManager.LoadScene(_scene.SceneName);
    }
}
