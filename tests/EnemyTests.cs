/*
 * Drives enemy behaviour through the Game helpers. Each test calls Game.Start for a fresh world
 * with the shared static flags reset, builds enemies with Game.Enemy or Game.Skeleton, steps
 * frames, and asserts on animator flags, colliders, clips, positions and the active scene. Timing
 * rests on Game.Frames stepping one frame at a time and Game.Seconds adding two frames, so
 * Seconds(2) runs 122 frames. Death checks use `x == null` because a destroyed Unity object
 * compares equal to null while the C# reference stays set, so Assert.Null would not pass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void SkeletonPatrolsTurnsAtTheEdgeAndKillsThePlayerInFront()
    {
        Game.Start("TutorialScene", 30, 0);
        Host.Box("Platform", "Untagged", 5, 9.5f, 4, 1);
        // Game.Enemy sets speed to 0, so the walker at x 5 on the platform stands still until
        // speed is set to 2 below.
        Patrol walker = Game.Enemy<Patrol>("Enemy", 5, 10, true);
        walker.speed = 2;
        Game.Frames(60);
        // After one second sendDir is still false and the walker is near x 6. After 120 more
        // frames sendDir is expected to be true, once it has turned.
        Assert.False(walker.sendDir());
        Assert.InRange(walker.transform.position.x, 5.5f, 6.5f);
        Game.Frames(120);
        Assert.True(walker.sendDir());

        // In the second world, Game.Skeleton puts the attack box of the right-facing skeleton at x
        // 2 + 0.8 = 2.8, so the knight at x 3.2 stands in front of it.
        GameObject knight = Game.Start("UpTopScene", 3.2f, 0);
        Patrol skeleton = Game.Skeleton(2, true);
        Game.Frames(60);
        Assert.True(skeleton.GetComponent<Animator>().GetBool("skeletonHit"));
        Assert.NotNull(knight.GetComponent<Rigidbody2D>());
        // 40 frames after the hit flag is set, the knight's body is removed, its collider and the
        // skeleton's attack box are off, and its animator is in Death.
        Game.Frames(40);
        Assert.Null(knight.GetComponent<Rigidbody2D>());
        Assert.False(knight.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("Death", knight.GetComponent<Animator>().state);
        Assert.False(skeleton.attackDist.GetComponent<BoxCollider2D>().enabled);
        Game.Seconds(2);
        Assert.True(knight == null);
        // This is set just before the respawn to show that the respawn does not keep the live
        // flag. SpawnSceneName is null here, so the knight comes back in TutorialScene at x 0, and
        // the Light collider that Game.Light left off is on again.
        HeroKnight.WallJumpEnabled = true;
        Game.Seconds(1);
        Assert.Equal("TutorialScene", SceneManager.GetActiveScene().name);
        Assert.False(HeroKnight.WallJumpEnabled);
        Assert.Equal(0, Game.Knight.transform.position.x);
        Assert.True(GameObject.Find("Light").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void RespawnGoesToTheSavedSceneWithTheSavedAbilities()
    {
        // The left-facing skeleton at x 2 kills the knight at x 1. The saved scene, point and
        // WallJumpSave set next decide where the knight comes back after Seconds(5), which is 302
        // frames, and what it can do.
        GameObject knight = Game.Start("UpTopScene", 1, 0);
        Game.Skeleton(2, false);
        HeroKnight.SpawnSceneName = "OutsideScene";
        HeroKnight.SpawnPoint = new Vector3(5, 1, 0);
        HeroKnight.WallJumpSave = true;
        Game.Seconds(5);
        Assert.Equal("OutsideScene", SceneManager.GetActiveScene().name);
        Assert.True(HeroKnight.WallJumpEnabled);
        Assert.Equal(5, Game.Knight.transform.position.x);
    }

    [Fact]
    public void KnightAttackKillsSkeletonInFrontOnly()
    {
        // Facing -1, the knight at 0 attacks toward the skeleton at -1.5, while the one at +1.5 is
        // behind it. Both are counted into GateScript.numEnemies during the 15 warm-up frames.
        GameObject knight = Game.Start("TutorialScene2", 0, 0, -1);
        Patrol front = Game.Skeleton(-1.5f, true);
        Patrol behind = Game.Skeleton(1.5f, true);
        Game.Frames(15);
        Assert.Equal(2, GateScript.numEnemies);
        Assert.True(front.keepMoving);
        // Two frames with the left mouse button held make one attack, which must kill only the
        // front skeleton and drop the count by one.
        Game.Frames(2, 0, "mouse 0");
        Assert.False(front.keepMoving);
        Assert.False(front.GetComponent<BoxCollider2D>().enabled);
        Assert.False(front.GetComponent<CapsuleCollider2D>().enabled);
        Assert.True(front.GetComponent<Animator>().GetBool("skeletonDeath"));
        Assert.Equal(1, GateScript.numEnemies);
        Assert.Equal("Death", Game.Clip(front.gameObject));
        Assert.True(behind.keepMoving);
        Game.Seconds(5);
        Assert.True(front == null);
    }

    [Fact]
    public void GateRisesOnceTheEnemiesAreDead()
    {
        Game.Start("TutorialScene2");
        // Game.Start cleared numEnemies and this test spawns no enemy, yet the count reads 3 after
        // 60 frames. The gate stays at y 0 while the count is nonzero.
        GameObject gate = new GameObject("Gate");
        gate.AddComponent<GateScript>();
        Game.Frames(60);
        Assert.Equal(3, GateScript.numEnemies);
        Assert.Equal(0, gate.transform.position.y);
        // With the count at zero, 60 frames raise the gate to y 1.2, checked to two decimals.
        GateScript.numEnemies = 0;
        Game.Frames(60);
        Assert.Equal(1.2f, gate.transform.position.y, 2);
    }

    [Fact]
    public void PatrolBossClosesInKillsAndIsKilledInBossScene()
    {
        GameObject knight = Game.Start("BossTransitionScene", 0, 0);
        // A sight box 8 wide lets the left-facing boss at x 3 notice the knight at 0. After a
        // second it is expected to be agro, near x 1.8 and hitting.
        PatrolBoss boss = Game.Enemy<PatrolBoss>("Enemy", 3, 0, false, 8);
        HeroKnight.SpawnSceneName = "InsideScene1";
        HeroKnight.SpawnPoint = new Vector3(-4, 2, 0);
        Game.Frames(60);
        Assert.True(boss.agro);
        Assert.Equal(1.8f, boss.transform.position.x, 1);
        Assert.True(boss.GetComponent<Animator>().GetBool("skeletonHit"));
        Game.Frames(40);
        Assert.Equal("Death", knight.GetComponent<Animator>().state);
        // Seconds(3) is 182 frames, after which the knight respawns at the saved InsideScene1
        // point, x -4.
        Game.Seconds(3);
        Assert.Equal("InsideScene1", SceneManager.GetActiveScene().name);
        Assert.Equal(-4, Game.Knight.transform.position.x);

        knight = Game.Start("BossScene", 0, 0);
        boss = Game.Enemy<PatrolBoss>("Enemy", 2.5f, 0, false, 8);
        Game.Frames(15);
        Game.Frames(2, 0, "mouse 0");
        Assert.False(boss.keepMoving);
        Assert.True(boss.GetComponent<Animator>().GetBool("skeletonDeath"));
        BossSceneEnds(boss);
    }

    /// <summary>A boss killed in BossScene: the boss end starts, the knight stops, its Death clip
    /// plays and it is gone 5 s later.</summary>
    static void BossSceneEnds(MonoBehaviour boss)
    {
        // Game.Start clears this flag, so a true value here shows that the kill set it.
        Assert.True(BossMainCamera.isDead);
        Assert.True(HeroKnight.stopMovement);
        Assert.Equal("Death", Game.Clip(boss.gameObject));
        Game.Seconds(5);
        Assert.True(boss == null);
    }

    [Fact]
    public void FinalBossTakesOneHitPerAttackAndDiesAtHealthZero()
    {
        GameObject knight = Game.Start("BossScene", 0, 0);
        // Sight 12 covers the knight from x 1.5. The boss starts with health 4 and counts as one
        // enemy.
        FinalBossScript boss = Game.Enemy<FinalBossScript>("Boss", 1.5f, 0, false, 12);
        Game.Frames(15);
        Assert.Equal(4, boss.health);
        Assert.Equal(1, GateScript.numEnemies);
        // One attack costs one health point, sets TakeHitBool, plays Hit and leaves the boss
        // between x 5 and 5.5.
        Game.Frames(2, 0, "mouse 0");
        Animator anim = boss.GetComponent<Animator>();
        Assert.Equal(3, boss.health);
        Assert.True(anim.GetBool("TakeHitBool"));
        Assert.Equal("Hit", Game.Clip(boss.gameObject));
        Assert.InRange(boss.transform.position.x, 5, 5.5f);
        Game.Frames(30);
        Assert.False(anim.GetBool("TakeHitBool"));
        Assert.Equal(3, boss.health);
        // Health is set to 0 and the boss is moved back within reach, so the next attack takes the
        // death path: DeathBool is set, the body is removed and the count returns to 0.
        boss.health = 0;
        boss.transform.position = new Vector3(1.5f, 0, 0);
        Game.Frames(2, 0, "mouse 0");
        Assert.True(anim.GetBool("DeathBool"));
        Assert.Null(boss.GetComponent<Rigidbody2D>());
        Assert.Equal(0, GateScript.numEnemies);
        BossSceneEnds(boss);
    }

    [Fact]
    public void FinalBossTeleportsBesideThePlayerAndKillsIt()
    {
        GameObject knight = Game.Start("BossScene", 0, 0);
        FinalBossScript boss = Game.Enemy<FinalBossScript>("Boss", 4, 0, false, 12);
        bool teleported = false;
        // This polls for at most 90 frames and stops on the first frame whose clip is Tp, so the
        // position check runs right after the teleport.
        for (int i = 0; i < 90 && !teleported; i++)
        {
            Game.Frames(1);
            teleported = Game.Clip(boss.gameObject) == "Tp";
        }
        Assert.True(teleported);
        Assert.InRange(System.Math.Abs(boss.transform.position.x), 1, 2);
        // Seconds(1.7) is 104 frames, and by then the knight's body is gone. With no spawn scene
        // saved, the respawn goes to TutorialScene.
        Game.Seconds(1.7f);
        Assert.Null(knight.GetComponent<Rigidbody2D>());
        Game.Seconds(3);
        Assert.Equal("TutorialScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(Game.Knight);
    }

    [Fact]
    public void BossEndSwapsMusicAndRevealsTheChestThatDriftsToThePlayer()
    {
        GameObject knight = Game.Start("BossScene", 4, 0);
        AudioSource battle = new GameObject("DecisiveBattle BG").AddComponent<AudioSource>();
        AudioSource finale = new GameObject("FinaleMusic").AddComponent<AudioSource>();
        GameObject chest = Host.Box("Chest", "Untagged", 20, 20, 1, 1);
        chest.GetComponent<BoxCollider2D>().enabled = false;
        SpriteRenderer sprite = Game.Child("ChestSprite", chest).AddComponent<SpriteRenderer>();
        sprite.enabled = false;
        BossMainCamera end = Game.Camera.gameObject.AddComponent<BossMainCamera>();
        end.goldChest = chest;
        end.skeletonBoss = new GameObject("Boss");
        Game.Frames(1);
        Assert.False(finale.enabled);
        // PlayerPos is the transform the chest is expected to move toward. One frame with isDead
        // set swaps the music, but the chest stays hidden for about three seconds.
        BossMainCamera.isDead = true;
        BossMainCamera.PlayerPos = knight.transform;
        Game.Frames(1);
        Assert.False(battle.enabled);
        Assert.True(finale.enabled);
        Assert.False(sprite.enabled);
        Game.Seconds(3);
        Assert.True(sprite.enabled);
        Assert.True(chest.GetComponent<BoxCollider2D>().enabled);
        Vector3 revealed = chest.transform.position;
        Assert.InRange((revealed - new Vector3(0, 2, 0)).magnitude, 0, 0.1f);
        // In 60 frames the chest travels 1.2 units, and its distance to the knight shrinks by the
        // same 1.2. That holds only for motion straight along the line toward the knight.
        Game.Frames(60);
        Assert.Equal(1.2f, (chest.transform.position - revealed).magnitude, 0.01);
        Assert.Equal((knight.transform.position - revealed).magnitude - 1.2f, (knight.transform.position - chest.transform.position).magnitude, 0.01);

        // In this second world there is no battle music source. One frame with isDead set is
        // expected to destroy the assigned boss object.
        Game.Start("BossScene");
        new GameObject("FinaleMusic").AddComponent<AudioSource>();
        end = Game.Camera.gameObject.AddComponent<BossMainCamera>();
        end.goldChest = chest;
        GameObject boss = end.skeletonBoss = new GameObject("Boss");
        BossMainCamera.isDead = true;
        Game.Frames(1);
        Assert.True(boss == null);
    }
}
