/*
 * Checks what loading scenes sets up: default settings written to Data, the first map unlocked,
 * one AudioSystem kept across loads, and music that restarts only for a new clip. It also checks
 * the level's cameras, its hidden pause panel and fading message, Game's registry lookups and
 * pause. A Host.Frame follows a load wherever a check needs that frame's updates to have run.
 */
using UnityEngine;
using Xunit;

public class LevelStartTests : GameTest
{
    [Fact]
    public void LevelStartWritesSettingsOnceKeepsOneAudioSystemAndDoesNotRestartTheSameMusic()
    {
        Scenes.Load("Menu");
        Assert.Equal(new[] { 1f, 1f, 5f, 5f }, new[] { Data.music, Data.sfx, Data.sensitivityX, Data.sensitivityY });
        Assert.True(Data.GetMap("Map 1"));
        Assert.Equal("Menu", Game.activeLevel);
        Assert.NotNull(Game.loading);
        AudioSystem audio = Game.Get<AudioSystem>();
        Host.Frame();
        AudioPoint music = audio.GetMusicPoint();
        Assert.True(music.isPlaying);
        Assert.Equal(4, audio.GetSFXPoint().Length);

        // The music volume is changed and the music stopped before the next load. The saved 0.5 is
        // expected to survive the load, the same AudioSystem to be kept, and the stopped music to
        // stay stopped.
        Data.music = 0.5f;
        music.Stop();
        Scenes.Load("Map Selection");
        Host.Frame();
        Assert.Equal(0.5f, Data.music);
        Assert.Single(Object.FindObjectsOfType<AudioSystem>());
        Assert.Same(audio, Game.Get<AudioSystem>());
        Assert.False(music.isPlaying);

        Scenes.Load("Map 1");
        Host.Frame();
        Assert.True(music.isPlaying);
        Assert.Equal("Level Music", music.clip.name);
        Assert.Equal("Map 2", Game.nextLevel);
        Assert.NotNull(Game.Get<CameraMain>());
        Assert.NotNull(Game.Get<CameraUI>());
        Assert.False(Game.Get<PausePanel>().activeSelf);

        CanvasGroup message = Find<CanvasGroup>("Message");
        // The message is expected to be fully shown 0.7 s in and faded out by 2.7 s.
        Wait(0.7f);
        Assert.Equal(1f, message.alpha);
        Wait(2f);
        Assert.Equal(0f, message.alpha);
    }

    [Fact]
    public void GameGetsTheFirstRegisteredAndGetAllLeavesOutDestroyedObjects()
    {
        CameraMain first = new GameObject("First").AddComponent<CameraMain>();
        new GameObject("Second").AddComponent<CameraMain>();
        Light light = new GameObject("Light").AddComponent<Light>();
        // Only the Light is added by hand; the test expects both CameraMain to be registered
        // without an Add.
        Game.Add(light);

        Assert.Same(first, Game.Get<CameraMain>());
        Assert.Equal(2, Game.GetAll<CameraMain>().Length);
        Assert.True(Game.Exists<Light>());
        Assert.False(Game.Exists<Player>());
        Assert.Null(Game.Get<Player>());

        Object.Destroy(light.gameObject);
        // The frame lets the destroy take effect before GetAll is checked.
        Host.Frame();
        Assert.Empty(Game.GetAll<Light>());
    }

    [Fact]
    public void PauseStopsScaledTimeAndTellsListeners()
    {
        bool? told = null;
        Game.onPaused = value => told = value;

        Game.pause = true;
        Assert.Equal(0f, Time.timeScale);
        Assert.True(told);
        Assert.True(Game.pause);

        Game.pause = false;
        Assert.Equal(1f, Time.timeScale);
        Assert.False(told);
    }
}
