/*
 * Highlights one picked image at a time: selecting a new one restores the previous image's
 * inactive sprite and scale before enlarging the new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickStateManager : MonoBehaviour
{
    [SerializeField] private Sprite _active;
    [SerializeField] private Sprite _inactive;
    private Image _activeImage;

    public void OnSelected(GameObject newPick)
    {
        // This is null only before the first selection.
        if (_activeImage != null)
        {
            _activeImage.sprite = _inactive;
            _activeImage.transform.localScale = Vector3.one;
        }

        _activeImage = newPick.GetComponent<Image>();

        _activeImage.sprite = _active;
        _activeImage.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

        _activeImage.type = Image.Type.Simple;
    }
}
