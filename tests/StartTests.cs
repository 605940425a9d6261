/*
 * Play-mode checks of the menu screens: loading through the loading screen, the menu title effect
 * and settings, locked maps on map selection, the pause panel, and the ButtonUI and SliderUI
 * wrappers. Each check loads a scene or starts Map 1, clicks objects by name and steps frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoadingShowsFollowsProgressAndReplacesTheScene()
    {
        Scenes.Load("Menu");
        AudioSystem audio = Game.Get<AudioSystem>();
        Menu menu = Object.FindObjectsOfType<Menu>().Single();
        Loading loading = Game.loading;

        Click("Play");
        Assert.True(loading.activeSelf);
        Image bar = loading.GetComponentInChildren<Image>();
        Host.Frame();
        // The bar fills by 0.3 each frame while the screen fades in; within 0.1 seconds the scene
        // is replaced, destroying Menu and Loading while AudioSystem survives.
        Assert.Equal(0.3f, bar.fillAmount, 3);
        Assert.True(loading.alpha > 0f);
        Host.Frame();
        Assert.Equal(0.6f, bar.fillAmount, 3);
        Wait(0.1f);

        Assert.False(menu);
        Assert.False(loading);
        Assert.True(audio);
        Assert.Equal("Map Selection", Game.activeLevel);
        Assert.NotNull(GameObject.Find("Maps"));
    }

    [Fact]
    public void MenuOpensSettingsAndItsTitleShakesAndFlickersBackToShown()
    {
        Scenes.Load("Menu");
        Click("Settings Button");
        Assert.True(GameObject.Find("Settings").activeSelf);

        Transform title = GameObject.Find("Title").transform;
        Text text = title.GetComponent<Text>();
        Vector3 home = title.localPosition;
        bool moved = false, hidden = false, shownAgain = false;
        // 600 frames give the title time to move off its place and to hide and then show its text
        // again.
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            if (title.localPosition != home) moved = true;
            if (!text.enabled) hidden = true;
            else if (hidden) shownAgain = true;
        }
        Assert.Equal(new[] { true, true, true }, new[] { moved, hidden, shownAgain });
    }

    [Fact]
    public void MapSelectionLoadsOnlyUnlockedMapsAndOpensSettings()
    {
        Scenes.Load("Map Selection");
        Click("Settings Button");
        Assert.NotNull(GameObject.Find("Settings"));

        Assert.False(Find<ButtonUI>("Map 2").interactable);
        // Map 2 is locked, so its click must leave the level unchanged.
        Click("Map 2");
        Wait(0.2f);
        Assert.Equal("Map Selection", Game.activeLevel);

        Click("Map 1");
        Wait(0.2f);
        Assert.Equal("Map 1", Game.activeLevel);
    }

    [Fact]
    public void PauseHidesTheHudAndItsButtonsResumeRestartAndGoToMenu()
    {
        StartLevel("Map 1");
        Click("Pause");
        Assert.True(Game.pause);
        Assert.False(Game.Get<MainPanel>().activeSelf);
        Assert.True(Game.Get<PausePanel>().activeSelf);

        Click("Resume");
        Assert.False(Game.pause);
        Assert.True(Game.Get<MainPanel>().activeSelf);
        Assert.False(Game.Get<PausePanel>().activeSelf);

        Click("Pause");
        // Reopening pause must not add a second Resume handler.
        Assert.Single(Find<ButtonUI>("Resume").onClick.GetInvocationList());
        Player before = Game.Get<Player>();
        Click("Restart");
        Wait(0.2f);
        // Restart reloads the level, so the earlier player compares as destroyed.
        Assert.False(before);
        Assert.Equal("Map 1", Game.activeLevel);
        Assert.False(Game.pause);

        Click("Pause");
        Click("Menu");
        Wait(0.2f);
        Assert.Equal("Menu", Game.activeLevel);
    }

    [Fact]
    public void ButtonsClickOnlyWhileEnabledAndInteractablePressEveryFrameAndSlidersReportWhileEnabled()
    {
        Scenes.Load("Menu");
        Host.Frame();
        ButtonUI button = Find<ButtonUI>("Settings Button");
        int clicks = 0, presses = 0;
        button.onClick += () => clicks++;
        button.onPress += () => presses++;

        button.interactable = false;
        // Only the third click, made with the button both interactable and enabled, reaches
        // onClick.
        Host.Click(button.component);
        button.interactable = true;
        button.enabled = false;
        Host.Click(button.component);
        button.enabled = true;
        Host.Click(button.component);
        Assert.Equal(1, clicks);

        Image icon = button.GetComponentInChildren<Image>();
        // The icon stays hidden until the pointer enters.
        Assert.False(icon.enabled);
        button.OnPointerEnter(new PointerEventData());
        Assert.True(icon.enabled);
        button.OnPointerDown(new PointerEventData());
        // Pointer down plays a sound on one of the SFX points.
        Assert.Contains(Game.Get<AudioSystem>().GetSFXPoint(), p => p.isPlaying);
        Wait(0.05f);
        button.OnPointerUp(new PointerEventData());
        Host.Frame();
        // While held across frames, onPress fires on each frame, three times here.
        Assert.Equal(3, presses);

        SliderUI slider = Find<SliderUI>("Music");
        int changes = 0;
        slider.onValueChange += value => changes++;
        slider.value = 0.4f;
        slider.enabled = false;
        slider.value = 0.2f;
        // The change to 0.2 made while disabled is not reported.
        Assert.Equal(1, changes);
    }
}
