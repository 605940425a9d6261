/*
 * Keeps a persistent pool of audio points: one 2D music point under musicParent and a growing set
 * of effect points under sfxParent. Static calls reach them through the surviving instance. The
 * first system to wake registers with Game and survives scene loads, while later copies destroy
 * themselves. Effect requests reuse the first idle child or add a new one, and the volume updates
 * push the saved settings onto the points.
 */
using UnityEngine;

public class AudioSystem : MonoBehaviour
{
    static AudioSystem instance;

    [SerializeField] int startAmount;
    [SerializeField] GameObject original;
    [SerializeField] Transform musicParent;
    [SerializeField] Transform sfxParent;

    void Awake()
    {
        // A later copy finds the registered system, leaves the static field pointing at it and
        // destroys itself.
        instance = Game.Get<AudioSystem>();
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            Game.Add(this);
            DontDestroyOnLoad(gameObject);
            Initialize();
        }
    }
    void OnDestroy()
    {
        // Only the registered system unregisters, so destroying a duplicate keeps the survivor
        // listed in Game.
        instance = Game.Get<AudioSystem>();
        if (instance && instance == this)
        {
            Game.Remove(this);
        }
    }

    void Initialize()
    {
        // The prefab must carry an AudioPoint, because the result of GetComponent is used
        // unchecked. The music point gets blend 0, and each of the startAmount effect points gets
        // blend 1.
        GameObject instance = Instantiate(original, musicParent);
        AudioPoint point = instance.GetComponent<AudioPoint>();
        point.type = AudioType.Music;
        point.spatialBlend = 0.0f;

        for (int i = 0; i < startAmount; i++)
        {
            instance = Instantiate(original, sfxParent);
            point = instance.GetComponent<AudioPoint>();
            point.type = AudioType.SFX;
            point.spatialBlend = 1.0f;
        }
    }

    public AudioPoint GetMusicPoint()
    {
        return musicParent.GetComponentInChildren<AudioPoint>(true);
    }
    public AudioPoint[] GetSFXPoint()
    {
        return sfxParent.GetComponentsInChildren<AudioPoint>(true);
    }
    public AudioPoint Get()
    {
        Transform child = null;
        AudioPoint point = null;

        // Takes the first child that is not playing; when every child is busy a new point is
        // added, so a request is always served.
        for (int i = 0; i < sfxParent.childCount; i++)
        {
            child = sfxParent.GetChild(i);
            point = child.GetComponent<AudioPoint>();
            if (!point.isPlaying)
            {
                return point;
            }
        }

        return CreateNewSFXPoint();
    }

    public static void PlayMusic(AudioClip clip)
    {
        AudioPoint point = instance.GetMusicPoint();
        // A clip that is already assigned is left running, so a scene asking for the same music
        // does not restart it.
        if (clip == point.clip)
        {
            return;
        }
        point.Play(clip);
    }

    public static AudioPoint PlaySound(AudioClip clip)
    {
        AudioPoint point = instance.Get();
        // Without a position the sound plays 2D, so the point's last position does not matter.
        point.spatialBlend = 0.0f;
        point.Play(clip);
        return point;
    }
    public static AudioPoint PlaySound(Vector3 position, AudioClip clip)
    {
        AudioPoint point = instance.Get();
        point.spatialBlend = 1.0f;
        point.transform.position = position;
        point.Play(clip);
        return point;
    }

    public static void PlaySFXOneShot(AudioClip clip)
    {
        AudioPoint point = instance.Get();
        point.spatialBlend = 0.0f;
        point.PlayOneShot(clip);
    }
    public static void PlaySFXOneShot(Vector3 position, AudioClip clip)
    {
        AudioPoint point = instance.Get();
        point.spatialBlend = 1.0f;
        point.position = position;
        point.PlayOneShot(clip);
    }

    AudioPoint CreateNewSFXPoint()
    {
        // Added points keep the prefab's spatial blend; each play method sets the blend before
        // playing.
        GameObject instance = Instantiate(original, sfxParent);
        AudioPoint point = instance.GetComponent<AudioPoint>();
        point.type = AudioType.SFX;
        return point;
    }

    public static void UpdateMusicVolume()
    {
        AudioPoint point = instance.GetMusicPoint();
        point.volume = Data.music;
    }
    public static void UpdateSFXVolume()
    {
        AudioPoint[] points = instance.GetSFXPoint();
        // Idle points are skipped; they take the saved volume when they next play.
        for (int i = 0; i < points.Length; i++)
        {
            if (!points[i].isPlaying)
            {
                continue;
            }
            points[i].volume = Data.sfx;
        }
    }
}
