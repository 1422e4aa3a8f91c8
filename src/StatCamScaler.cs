/*
 * When enabled, sets the stat camera's orthographic size by scene: 8.5 in Player and 2.55 in
 * QuickFightPicker. Other scenes are left as they are.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StatCamScaler : MonoBehaviour
{
    public Camera cam;
    public GameObject player;

    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name == "Player")
        {
            ResizeForLocker();
        }
        else if (SceneManager.GetActiveScene().name == "QuickFightPicker")
        {
            ResizeForArcade();
        }
    }
    void ResizeForLocker()
    {
        if (IsIphoneX.instance.Check())
        {
            cam.orthographicSize = 8.5f;
        }
        else
        {
            cam.orthographicSize = 8.5f;
        }
    }

    void ResizeForArcade()
    {
        if (IsIphoneX.instance.Check())
        {
            cam.orthographicSize = 2.55f;
        }
        else
        {
            cam.orthographicSize = 2.55f;
        }
    }

    public void CaptureImage()
    {
        // Draws one frame on demand, into whatever target the camera has.
        cam.Render();
    }

    public void EnableShadow()
    {
        // Expects a Model/Shadow child path under the player. If either child is missing, Find
        // returns null and the next access throws.
        var shadow = player.transform.Find("Model").transform.Find("Shadow").gameObject;

        shadow.SetActive(true);
    }

}
