/*
 * Unit-level checks on single game parts built in an empty scene: Entity health, death and sight,
 * the EntityAnimator bridge to Unity's Animator and audio, EntityTransform distance and turning
 * helpers, StateMachine call order, and the Utility helpers. Build and Box create the objects each
 * check needs, and Host.Frame advances the game loop where a result depends on a frame passing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    static T Build<T>(params object[] fields) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // The object stays inactive while Host.Set applies the field pairs, so the component's
        // Awake and OnEnable first run on SetActive(true) and already see those values.
        go.SetActive(false);
        T component = Host.Set(go.AddComponent<T>(), fields);
        go.SetActive(true);
        return component;
    }

    static Transform Box(Vector3 position)
    {
        var go = new GameObject("Box");
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        return go.transform;
    }

    [Fact]
    public void EntityHitsClampAtZeroKillOnceUntilInitializeAndHealOnlyTheLivingUpToMax()
    {
        Entity entity = Build<Entity>("_maxHealth", 10f);
        int hits = 0, kills = 0;
        entity.onHit += () => hits++;
        entity.onKilled += () => kills++;

        entity.Hit(4f);
        entity.AddHealth(10f);
        Assert.Equal(10f, entity.health);
        // Health 10 minus 12 clamps to 0 and kills; the later Hit(1) still counts as a hit, while
        // Kill and AddHealth on a dead entity change neither kills nor health.
        entity.Hit(12f);
        entity.Hit(1f);
        entity.Kill();
        entity.AddHealth(5f);
        Assert.Equal(new[] { 0f, 3f, 1f }, new[] { entity.health, hits, kills });
        Assert.True(entity.dead);

        // Initialize restores full health and re-arms death, so the next Kill raises onKilled a
        // second time.
        entity.Initialize();
        Assert.Equal(10f, entity.health);
        entity.Kill();
        Assert.Equal(2, kills);
    }

    [Fact]
    public void EntitySeesATargetOnlyWithNothingInBetweenAndWithinItsDistance()
    {
        Transform eye = new GameObject("Eye").transform;
        Entity entity = Build<Entity>("_sight", eye, "_sightDistance", 10f, "_sightMask", (LayerMask)~0);
        Transform target = Box(new Vector3(0f, 0f, 5f));
        target.gameObject.AddComponent<Light>();
        Assert.True(entity.Visible<Light>(target.position));

        Transform wall = Box(new Vector3(0f, 0f, 2f));
        RaycastHit hit;
        // The plain overload reports any hit, here the wall at z 2, while the generic overload
        // also needs the hit collider to carry the given component.
        Assert.True(entity.Visible(target.position, out hit));
        Assert.Same(wall, hit.collider.transform);
        Assert.False(entity.Visible<Light>(target.position));

        // Object.Destroy takes effect at the end of the frame, so Host.Frame removes the wall
        // before the target at 11 units is tested against the 10-unit sight distance.
        Object.Destroy(wall.gameObject);
        target.position = new Vector3(0f, 0f, 11f);
        Host.Frame();
        Assert.False(entity.Visible<Light>(target.position));
    }

    [Fact]
    public void AnimatorKeepsOneBoolOnForwardsAttackEventsAndPlaysFootstepsAtTheFeet()
    {
        Scenes.Load("Menu");
        Transform foot = new GameObject("Left Foot").transform;
        foot.position = new Vector3(1f, 0f, 2f);
        var go = new GameObject("Body");
        Animator animator = go.AddComponent<Animator>();
        // The clip is 4410 samples at 44100 Hz, one tenth of a second.
        EntityAnimator body = Host.Set(go.AddComponent<EntityAnimator>(), "_animator", animator, "_active", string.Empty,
            "_clip", new[] { AudioClip.Create("Step", 4410, 1, 44100, false) }, "_leftFoot", foot);

        body.Play("Walk");
        body.Play("Run");
        // Playing Run clears the Walk bool, and an empty name clears the current one.
        Assert.Equal(new[] { false, true }, new[] { animator.GetBool("Walk"), animator.GetBool("Run") });
        body.Play(string.Empty);
        Assert.False(animator.GetBool("Run"));

        var events = new List<string>();
        body.onAttackStarted += () => events.Add("started");
        body.onAttackEnded += () => events.Add("ended");
        go.SendMessage("AttackStarted");
        go.SendMessage("AttackEnded");
        Assert.Equal(new[] { "started", "ended" }, events);

        go.SendMessage("PlayFootstepLeft");
        Assert.Contains(Game.Get<AudioSystem>().GetSFXPoint(), p => p.isPlaying && p.position == foot.position);
    }

    [Fact]
    public void EntityTransformComparesSquaredDistancesAndTurnsTowardATargetButNotItself()
    {
        EntityTransform t = Build<EntityTransform>();
        var to = new Vector3(3f, 0f, 0f);
        // From the origin the squared distance to (3, 0, 0) is 9, compared with 2² = 4, then 3² =
        // 9 (not greater); -4 squares to 16, so 9 is less.
        Assert.True(t.SqrMagGreater(to, 2f));
        Assert.False(t.SqrMagGreater(to, 3f));
        Assert.True(t.SqrMagLess(to, -4f));

        Host.Frame();
        // Turning toward its own position keeps the default +Z facing; a target at (10, 0, 0)
        // turns it fully onto +X in one call at rate 60.
        t.Slerp(t.position, 60f);
        Assert.Equal(1f, t.transform.forward.z, 3);
        t.Slerp(new Vector3(10f, 0f, 0f), 60f);
        Assert.Equal(1f, t.transform.forward.x, 3);
    }

    [Fact]
    public void StatesEnterOnceUpdateAndCheckEachUpdateAndExitBeforeTheNextEnters()
    {
        var log = new List<string>();
        var a = new State();
        a.Set(() => log.Add("a enter"), () => log.Add("a update"), () => log.Add("a exit"), () => log.Add("ignored"));
        a.Condition(() => log.Add("a check"));
        a.Condition(() => log.Add("a check 2"));
        var b = new State();
        b.Set(() => log.Add("b enter"));
        var machine = new StateMachine();

        machine.SetState(a);
        // Each Update runs the update action, then the conditions in the order added; the fourth
        // Set action never reaches the log.
        machine.Update();
        machine.Update();
        // Switching runs a's exit at once, before b's enter; b has no update, so the next Update
        // logs nothing.
        machine.SetState(b);
        Assert.Equal("a exit", log.Last());
        machine.Update();
        machine.SetState(a);
        machine.Update();
        Assert.Equal(new[] { "a enter", "a update", "a check", "a check 2", "a update", "a check", "a check 2", "a exit", "b enter",
            "a enter", "a update", "a check", "a check 2" }, log);
    }

    [Fact]
    public void BetweenIsInclusiveAndSnapRoundsEachAxisUpToItsStep()
    {
        Assert.True(Utility.Between(3, 3, 5) && Utility.Between(5, 3, 5));
        Assert.False(Utility.Between(2, 3, 5) || Utility.Between(6, 3, 5));
        // Snap rounds up to the step: 1.2 becomes 1.5 and -1.2 becomes -1.
        Assert.Equal(new Vector3(1.5f, 0f, -1f), Utility.Snap(new Vector3(1.2f, 0f, -1.2f), 0.5f));
        // With per-axis steps, a step of 0 leaves y at 1.2, and z snaps up to 2 with step 1.
        Assert.Equal(new Vector3(1.5f, 1.2f, 2f), Utility.Snap(new Vector3(1.2f, 1.2f, 1.2f), 0.5f, 0f, 1f));
    }
}
