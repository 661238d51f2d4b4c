using UnityEngine;

/// <summary>
/// Plays each letter's audio on this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Volume lost per second while FadeOut is called every frame.
    /// </summary>
    public float FadeSpeed = 0.5f;

    private AudioSource _audioSource;
    private float _volume;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
        _volume = _audioSource.volume;
    }

    public void InitClipForLetter(AudioClip clip)
    {
        _audioSource.clip = clip;
    }

    public void PlayLetter()
    {
        _audioSource.Play();
    }

    public void StopLetter()
    {
        _audioSource.Stop();
    }

    public void FadeOut()
    {
        _audioSource.volume = Mathf.Max(0f, _audioSource.volume - FadeSpeed * Time.deltaTime);
    }

    public void ResetVolumes()
    {
        _audioSource.volume = _volume;
    }
}
