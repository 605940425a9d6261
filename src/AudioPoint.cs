/*
 * Wraps one serialized AudioSource so the audio pool can reuse it for music or effects. Every play
 * first resets the volume from the saved setting chosen by the point's type, so a volume set on an
 * idle point lasts only until its next play.
 */
using UnityEngine;

public class AudioPoint : EntityTransform
{
    public AudioType type;
    [SerializeField] AudioSource _source;

    public bool isPlaying { get { return _source.isPlaying; } }
    public AudioClip clip { get { return _source.clip; } }
    public float volume
    {
        get { return _source.volume; }
        set { _source.volume = value; }
    }
    public float spatialBlend
    {
        get { return _source.spatialBlend; }
        set { _source.spatialBlend = value; }
    }

    public void Play(AudioClip clip)
    {
        _source.clip = clip;
        _source.loop = true;
        SetDefaults();
        _source.Play();
    }
    public void Stop()
    {
        _source.Stop();
    }
    public void PlayOneShot(AudioClip clip)
    {
        _source.loop = false;
        SetDefaults();
        _source.PlayOneShot(clip);
    }
    /// <summary>
    /// Only the Music and SFX types set a volume; any other value leaves the source's volume as it
    /// is.
    /// </summary>
    public void SetDefaults()
    {
        switch (type)
        {
            case AudioType.Music:
                _source.volume = Data.music;
                break;

            case AudioType.SFX:
                _source.volume = Data.sfx;
                break;
        }
    }
}
