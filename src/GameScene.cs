/*
 * Sets up each level. Awake applies first-run defaults, publishes this level's names and loading
 * screen to Game, and registers the scene. Start runs after all Awakes and asks the audio system
 * for the level's music.
 */
using UnityEngine;

public class GameScene : MonoBehaviour
{
    [Header("Main")]
    [SerializeField] AudioClip _music;
    [SerializeField] Loading _loading;

    [Header("Level")]
    [SerializeField] string _activeLevel;
    [SerializeField] string _nextLevel;

    void Awake()
    {
        Data.Initialize();
        Game.activeLevel = _activeLevel;
        Game.nextLevel = _nextLevel;
        Game.loading = _loading;
        Game.Add(this);
    }
    void OnDestroy()
    {
        Game.activeLevel = string.Empty;
        Game.nextLevel = string.Empty;
        Game.Remove(this);
    }
    void Start()
    {
        AudioSystem.PlayMusic(_music);
    }
}
