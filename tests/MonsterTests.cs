/*
 * Plays Map 1 with the game clock moved on by Wait. Checks the monster's spawn, its chase speed,
 * the attack flash on the HUD, its defeat and respawn, and how aggro and walls change these.
 * Spawned starts the level and waits 5.1 s, after which MonsterManager is expected to hold a
 * monster.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class MonsterTests : GameTest
{
    static MonsterManager manager { get { return Game.Get<MonsterManager>(); } }

    static Monster Spawned()
    {
        StartLevel("Map 1");
        Wait(5.1f);
        return manager.monster;
    }

    [Fact]
    public void MonsterSpawnsNoticesChasesHitsIsDefeatedByAStillPlayerAndSpawnsAgain()
    {
        Monster monster = Spawned();
        NavMeshAgent nav = monster.GetComponent<NavMeshAgent>();
        ParticleSystem smoke = Find<ParticleSystem>("Smoke");
        AudioPoint growl = Game.Get<AudioSystem>().GetSFXPoint().Single(p => p.isPlaying && p.clip.name == "Growl");
        Image hud = Game.Get<MainPanel>().hud;
        // Spawning is expected to emit 50 smoke particles; the defeat emits another 50, which is
        // why the count reaches 100 later.
        Assert.Equal(50, smoke.emitted);

        Wait(0.2f);
        // Speed is expected to grow with time: 0.3 at 0.2 s, and 2.7 by 2.7 s.
        Assert.Equal(0.3f, nav.speed, 3);
        Wait(2.5f);
        Assert.Equal(2.7f, nav.speed, 3);
        Wait(4.5f);
        Assert.True(hud.color.a > 0f);

        Wait(5f);
        Assert.Null(manager.monster);
        Assert.False(monster.activeSelf);
        Assert.False(growl.isPlaying);
        Assert.Equal(100, smoke.emitted);
        Wait(5.1f);
        Assert.NotNull(manager.monster);
    }

    [Fact]
    public void AWallBetweenEyeAndPlayerBlocksNotice()
    {
        StartLevel("Map 1");
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0f, 1f, 4f);
        // The 40 by 4 by 1 box at z = 4 is expected to block the monster's sight of the player, so
        // the speed stays at 1.5 instead of rising.
        wall.AddComponent<BoxCollider>().size = new Vector3(40f, 4f, 1f);
        Wait(6f);
        Assert.Equal(1.5f, manager.monster.GetComponent<NavMeshAgent>().speed, 3);
    }

    [Fact]
    public void SteppingOutOfReachResetsTheAttackCountdown()
    {
        Monster monster = Spawned();
        Player player = Game.Get<Player>();
        Image hud = Game.Get<MainPanel>().hud;
        monster.AddAggro(1f);
        Wait(0.1f);
        monster.position = Vector3.zero;
        Wait(0.8f);
        // Moving the player to z = 10 for one frame is expected to restart the attack countdown.
        // Back in reach, the HUD is still clear 0.8 s later, and 0.4 s after that its alpha is
        // 0.1.
        player.position = new Vector3(0f, 1f, 10f);
        Host.Frame();
        player.position = new Vector3(0f, 1f, 0f);
        Wait(0.8f);
        Assert.Equal(0f, hud.color.a);
        Wait(0.4f);
        Assert.Equal(0.1f, hud.color.a, 3);
    }

    [Fact]
    public void AggroStaysWithinZeroAndOne()
    {
        Monster monster = Spawned();
        // Adding 5 is expected to cap aggro at 1, which gives the top speed of 2.7. Removing 5
        // floors it at 0, after which the manager should hold no monster.
        monster.AddAggro(5f);
        Wait(0.1f);
        Assert.Equal(2.7f, monster.GetComponent<NavMeshAgent>().speed, 3);
        monster.RemoveAggro(5f);
        Wait(0.05f);
        Assert.Null(manager.monster);
    }
}
