/*
 * Checks the settings panel, the audio pool and its volumes, the notifications panel and
 * translated labels. Each test drives a loaded scene through the host and reads the results back
 * from Data and from components. Sliders in the settings panel are expected to write Data at once
 * and to reach audio points that are already playing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AudioSettingsTests : GameTest
{
    /// <summary>
    /// One second long: 44100 samples at 44100 Hz, one channel, not streamed.
    /// </summary>
    static readonly AudioClip loop = AudioClip.Create("Loop", 44100, 1, 44100, false);

    [Fact]
    public void SettingsShowSavedValuesAndApplyChangesAtOnce()
    {
        StartLevel("Map 1");
        // Set before the panel opens, so the slider's first value should show this saved 0.7
        // rather than the 1 that Data.music holds after the menu loads.
        Data.music = 0.7f;
        AudioPoint playing = AudioSystem.PlaySound(loop);
        Settings settings = Scenes.Settings(GameObject.Find("Canvas").transform);
        settings.SetActive(true);
        Assert.Equal(0.7f, Find<Slider>("Music").value);

        Find<Slider>("Music").value = 0.3f;
        Assert.Equal(0.3f, Data.music);
        Assert.Equal(0.3f, Game.Get<AudioSystem>().GetMusicPoint().volume);
        Find<Slider>("SFX").value = 0.5f;
        Assert.Equal(0.5f, playing.volume);
        Assert.Equal(0.5f, AudioSystem.PlaySound(loop).volume);

        // Sensitivity X of 2 and a 100-pixel drag to the right on the right joystick are expected,
        // after one frame, to leave forward.x at sin 2°, about 0.0349, checked to four places.
        Find<Slider>("Sensitivity X").value = 2f;
        Joystick right = Game.Get<MainPanel>().joystickRight;
        right.OnPointerDown(new PointerEventData { position = new Vector2(650f, 150f) });
        right.OnDrag(new PointerEventData { position = new Vector2(750f, 150f) });
        Host.Frame();
        Assert.Equal(Math.Sin(2.0 * Math.PI / 180.0), Game.Get<Player>().transform.forward.x, 4);

        Click("Close Settings");
        Assert.False(settings.activeSelf);
    }

    [Fact]
    public void SfxVolumeReachesPlayingPointsPastAnIdleOne()
    {
        Scenes.Load("Menu");
        AudioPoint[] points = Game.Get<AudioSystem>().GetSFXPoint();
        AudioSystem.PlaySound(loop);
        AudioSystem.PlaySound(loop);
        // Stopping points[0] leaves an idle point ahead of the still-playing points[1], so the
        // volume update is expected to reach points that come after an idle one.
        points[0].Stop();
        Data.sfx = 0.25f;
        AudioSystem.UpdateSFXVolume();
        Assert.Equal(0.25f, points[1].volume);
    }

    [Fact]
    public void AudioPoolHandsOutTheFirstIdlePointGrowsWhenAllAreBusyAndKeepsTheSameMusic()
    {
        Scenes.Load("Menu");
        Host.Frame();
        AudioSystem audio = Game.Get<AudioSystem>();
        AudioPoint[] points = audio.GetSFXPoint();
        Assert.Same(points[0], AudioSystem.PlaySound(loop));
        // Get is expected to hand out points[1] without playing it, because points[0] is now busy.
        Assert.Same(points[1], audio.Get());
        var where = new Vector3(1f, 2f, 3f);
        AudioPoint last = null;
        for (int i = 0; i < 4; i++)
        {
            last = AudioSystem.PlaySound(where, loop);
        }
        // The menu starts with four points (see LevelStartTests). points[1] came from Get and is
        // not playing, so the four plays take points[1] to [3] and then need a new fifth point;
        // last is that new point, placed at where.
        Assert.Equal(5, audio.GetSFXPoint().Length);
        Assert.Equal(where, last.position);
        points[0].Stop();
        AudioSystem.PlaySFXOneShot(Vector3.one, loop);
        // The stopped points[0] is idle and first again, so the one-shot is expected to land
        // there.
        Assert.Equal(Vector3.one, points[0].position);
        Assert.True(points[0].isPlaying);

        AudioPoint music = audio.GetMusicPoint();
        music.volume = 0.2f;
        // Asking for the clip that is already playing should keep the 0.2 volume. A different clip
        // is expected to reset the volume to 1 and swap the clip.
        AudioSystem.PlayMusic(music.clip);
        Assert.Equal(0.2f, music.volume);
        AudioSystem.PlayMusic(loop);
        Assert.Equal(1f, music.volume);
        Assert.Same(loop, music.clip);
    }

    [Fact]
    public void NotificationsCountUnreadOpenThePanelAndMarkEntriesRead()
    {
        Scenes.Load("Menu");
        Text badge = Find<Text>("Notifications");
        Assert.Equal("2", badge.text);
        Click("Notifications Button");
        GameObject panel = GameObject.Find("News");

        // Clicking Read 1 is expected to log that entry's link and drop the unread count from 2 to
        // 1.
        Assert.Contains("https://example.com/news/1", Log(() => Click("Read 1")));
        Assert.Equal("1", badge.text);
        Assert.False(Data.GetNotification("News1"));
        Assert.False(GameObject.Find("News 1").transform.GetChild(0).gameObject.activeSelf);
        Click("Read 2");
        Assert.Equal("0", badge.text);
        // With nothing unread, nothing named Circle should be found.
        Assert.Null(GameObject.Find("Circle"));

        Click("Close News");
        Assert.False(panel.activeSelf);
        // Once every entry is read, the button is expected not to reopen the panel.
        Click("Notifications Button");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void LabelsShowTheirTextInTheSavedLanguage()
    {
        Data.language = (int)Language.Spanish;
        Scenes.Load("Menu");
        Text label = Find<Text>("Label");
        Assert.Equal("Encuentra las llaves", label.text);

        Data.language = (int)Language.English;
        // Turning the label off and on again is what should make it show the newly saved language.
        label.gameObject.SetActive(false);
        label.gameObject.SetActive(true);
        Assert.Equal("Find the keys", label.text);
    }
}
