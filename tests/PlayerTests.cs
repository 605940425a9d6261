/*
 * Play-mode checks of the player in Map 1, driven through the HUD controls: joysticks for turning
 * and walking, the action button that turns on keys and opens the escape, damage with its HUD tint
 * and death flow, and the flashlight near the monster. At and Hold fake pointer input, while Wait
 * and Host.Frame advance game time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    static PointerEventData At(float x, float y)
    {
        return new PointerEventData { position = new Vector2(x, y) };
    }

    static void Hold(Joystick stick, float x, float y, float seconds)
    {
        stick.OnPointerDown(At(x, y));
        // Dragging to the press point keeps the stick held at that spot for the whole wait.
        stick.OnDrag(At(x, y));
        Wait(seconds);
        stick.OnPointerUp(At(x, y));
    }

    [Fact]
    public void SticksTurnThePlayerAndMoveItAlongItsFacingOnTheFloor()
    {
        StartLevel("Map 1");
        Player player = Game.Get<Player>();
        MainPanel main = Game.Get<MainPanel>();
        Transform head = GameObject.Find("Head").transform;

        // Holding the right stick turns the player until it faces +X; the second hold tilts the
        // camera until it looks straight up.
        Hold(main.joystickRight, 750f, 150f, 0.3f);
        Assert.Equal(1f, player.transform.forward.x, 3);
        Hold(main.joystickRight, 650f, 250f, 0.5f);
        Assert.Equal(1f, Game.Get<CameraMain>().transform.forward.y, 3);

        CanvasGroup fade = main.joystickLeft.GetComponent<CanvasGroup>();
        main.joystickLeft.OnPointerDown(At(150f, 150f));
        main.joystickLeft.OnDrag(At(150f, 250f));
        Wait(1f);
        // While the left stick is held its group fades fully in and the head bobs; half a second
        // after release it has faded out.
        Assert.Equal(1f, fade.alpha);
        Assert.NotEqual(0f, head.localRotation.y);
        main.joystickLeft.OnPointerUp(At(150f, 250f));
        Wait(0.5f);
        Assert.Equal(0f, fade.alpha);
        // One second of the left stick pushed up walks the player about 3 units along its +X
        // facing, with z unchanged.
        Assert.Equal(3f, player.position.x, 1);
        Assert.Equal(0f, player.position.z, 3);
        int airborne = 0;
        // Standing still for 1200 frames must never leave the ground.
        for (int i = 0; i < 1200; i++)
        {
            Host.Frame();
            if (!player.grounded) airborne++;
        }
        Assert.Equal(0, airborne);

        player.position = new Vector3(0f, 5f, 0f);
        Wait(2f);
        Assert.True(player.grounded);
        // After a fall from y = 5, the vertical move settles at -1 once grounded.
        Assert.Equal(-1f, player.move.y, 3);
    }

    [Fact]
    public void StickBaseMovesOnlyUnderAFarPressAndReturnsOnRelease()
    {
        StartLevel("Map 1");
        Joystick left = Game.Get<MainPanel>().joystickLeft;
        Transform bottom = left.transform.GetChild(0);
        Vector3 home = bottom.position;

        left.OnPointerDown(At(170f, 170f));
        // A press near the base leaves it in place; the press at (400, 300) moves it, and release
        // returns it and zeroes the axis.
        Assert.Equal(home, bottom.position);
        left.OnPointerUp(At(170f, 170f));
        left.OnPointerDown(At(400f, 300f));
        Assert.NotEqual(home, bottom.position);
        left.OnPointerUp(At(400f, 300f));
        Assert.Equal(home, bottom.position);
        Assert.Equal(Vector3.zero, left.axis);
    }

    [Fact]
    public void HoldingActionTurnsOnTheKeysAheadAndTheLastOpensTheEscape()
    {
        StartLevel("Map 1");
        Text count = Game.Get<MainPanel>().objectKey;
        ButtonUI action = Find<ButtonUI>("Action");
        Assert.Equal("2", count.text);

        action.OnPointerDown(At(0f, 0f));
        // Each held frame turns on one key: the count drops from 2 to 1 and Dust emits 5
        // particles; the second frame turns on the last key, which pauses, shows the escape panel
        // and unlocks Map 2.
        Host.Frame();
        Assert.Equal("1", count.text);
        Assert.Equal(5, Find<ParticleSystem>("Dust").emitted);
        Host.Frame();
        action.OnPointerUp(At(0f, 0f));
        Assert.Equal("0", count.text);
        Assert.True(Game.Get<EscapePanel>().activeSelf);
        Assert.True(Game.pause);
        Assert.True(Data.GetMap("Map 2"));

        Click("Continue");
        Wait(0.2f);
        Assert.Equal("Map 2", Game.activeLevel);
        Game.Get<ObjectKeyManager>().TurnOnAllButtons();
        // Turning on every key in Map 2 leaves Credits locked.
        Assert.False(Data.GetMap("Credits"));
        Click("Menu");
        Wait(0.2f);
        Assert.Equal("Menu", Game.activeLevel);
    }

    [Fact]
    public void KeysPastFourUnitsStayOffAndTheCountHoldsOnlyKeysStillOff()
    {
        StartLevel("Map 1");
        // From (0, 1, -3) both keys are farther than four units, so holding action turns none on.
        Game.Get<Player>().position = new Vector3(0f, 1f, -3f);
        ButtonUI action = Find<ButtonUI>("Action");
        action.OnPointerDown(At(0f, 0f));
        Wait(0.1f);
        action.OnPointerUp(At(0f, 0f));
        Text count = Game.Get<MainPanel>().objectKey;
        Assert.Equal("2", count.text);

        ObjectKey key = Object.FindObjectsOfType<ObjectKey>()[0];
        // The count follows each key directly and counts only keys still off.
        key.TurnOn();
        Assert.Equal("1", count.text);
        key.TurnOff();
        Assert.Equal("2", count.text);
    }

    [Fact]
    public void HitsDarkenTheHudHealingWaitsFiveSecondsAndDeathShowsTheAdAndDeathPanel()
    {
        StartLevel("Map 1");
        Player player = Game.Get<Player>();
        Image hud = Game.Get<MainPanel>().hud;
        player.Hit(50f);
        // The hit sets the HUD alpha to 0.5; it holds for 4.9 seconds and has eased to about 0.49
        // by six seconds.
        Assert.Equal(0.5f, hud.color.a, 3);
        Wait(4.9f);
        Assert.Equal(0.5f, hud.color.a, 3);
        Wait(1.1f);
        Assert.Equal(0.49f, hud.color.a, 2);

        // A fatal hit logs rewardedVideo, shows the death panel and pauses; Retry reloads Map 1,
        // so the old player compares as destroyed and the pause is cleared.
        Assert.Contains("rewardedVideo", Log(() => player.Hit(100f)));
        Assert.True(Game.Get<DeathPanel>().activeSelf);
        Assert.True(Game.pause);
        Click("Retry");
        Wait(0.2f);
        Assert.False(player);
        Assert.Equal("Map 1", Game.activeLevel);
        Assert.False(Game.pause);

        Game.Get<Player>().Hit(100f);
        Click("Menu");
        Wait(0.2f);
        Assert.Equal("Menu", Game.activeLevel);
    }

    [Fact]
    public void TheLightFlickersWhileTheMonsterIsCloseAndEndsOn()
    {
        StartLevel("Map 1");
        Wait(5.1f);
        Player player = Game.Get<Player>();
        // After 5.1 seconds the monster is placed one unit ahead of and below the player; the
        // light must go off in at least one of ten frames and be on again two seconds after the
        // monster is moved far away.
        Game.Get<MonsterManager>().monster.position = player.position + new Vector3(0f, -1f, 1f);
        Light light = Find<Light>("Flashlight");
        bool off = false;
        for (int i = 0; i < 10; i++)
        {
            Host.Frame();
            off |= !light.enabled;
        }
        Game.Get<MonsterManager>().monster.position = new Vector3(50f, 0f, 50f);
        Wait(2f);
        Assert.True(off);
        Assert.True(light.enabled);
    }
}
