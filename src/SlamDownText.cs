using System.Collections;
using UnityEngine;

public class SlamDownText : MonoBehaviour
{
    [SerializeField] private float _startScale = 3f;
    [SerializeField] private float _slamTime = 0.25f;

    /// <summary>
    /// Shows the letter large, then after _slamTime of real time sets it to its normal size.
    /// </summary>
    public IEnumerator DoSequence()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.one * _startScale;
        yield return new WaitForSecondsRealtime(_slamTime);
        transform.localScale = Vector3.one;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
