/*
 * Clip asset: Play sets it on the given source, then starts playback.
 */
using UnityEngine;

[CreateAssetMenu]
public class AudioEvent : ScriptableObject
{
    [SerializeField] private AudioClip _clip;

    public void Play(AudioSource source)
    {
        source.clip = _clip;
        source.Play();
    }
}
