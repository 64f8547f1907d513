/*
 * Exercises the knight through the Game helpers: spawning by the camera, running, jumps, rolls,
 * the sensor, attack combos, surface sounds, sconce saves and animation events. Each test starts a
 * fresh world, feeds the horizontal axis and keys frame by frame through Game.Frames, and reads
 * the Rigidbody2D velocity, animator values, the AudioSource clip and the shared HeroKnight
 * statics.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KnightTests
{
    [Fact]
    public void CameraSpawnsKnightAtPositionFacingBySignAndRespawnsOnSetFirstTrue()
    {
        // Facing -5 shows that only the sign matters: the knight spawns at x 2 flipped, with
        // m_facingDirection -1.
        GameObject knight = Game.Start("TutorialScene", 2, 0, -5);
        Assert.Equal(2, knight.transform.position.x);
        Assert.True(knight.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-1, knight.GetComponent<HeroKnight>().m_facingDirection);
        Object.Destroy(knight);
        // After the knight is destroyed, setFirstTrue makes the camera spawn a new clone on the
        // next frame.
        Game.Camera.setFirstTrue();
        Game.Frames(1);
        Assert.NotNull(Game.Knight);
    }

    [Fact]
    public void RunJumpAndIdle()
    {
        GameObject knight = Game.Start("TutorialScene");
        Animator anim = knight.GetComponent<Animator>();
        Rigidbody2D body = knight.GetComponent<Rigidbody2D>();
        Assert.True(anim.GetBool("Grounded"));
        // Holding the axis at 1 for one frame gives run speed 4 and AnimState 1. At -1 it gives -4
        // and flips the sprite, and four idle frames return AnimState to 0.
        Game.Frames(1, 1);
        Assert.Equal(4, body.velocity.x);
        Assert.Equal(1, anim.GetInteger("AnimState"));
        Game.Frames(1, -1);
        Assert.Equal(-4, body.velocity.x);
        Assert.True(knight.GetComponent<SpriteRenderer>().flipX);
        Game.Frames(4);
        Assert.Equal(0, anim.GetInteger("AnimState"));
        // A jump sets vertical speed 7.5. The knight is still airborne 6 frames later and grounded
        // after 14.
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        Assert.False(anim.GetBool("Grounded"));
        Assert.Equal("Jump", anim.state);
        Game.Frames(6);
        Assert.False(anim.GetBool("Grounded"));
        Game.Frames(8);
        Assert.True(anim.GetBool("Grounded"));
    }

    [Fact]
    public void RollWallSlideDoubleJumpAndStopMovement()
    {
        GameObject knight = Game.Start("TutorialScene", 0, 5);
        Animator anim = knight.GetComponent<Animator>();
        Rigidbody2D body = knight.GetComponent<Rigidbody2D>();
        Host.Box("Wall", "Untagged", 0.4f, 6, 0.2f, 2);
        // The knight starts in the air with a wall just to its right, so it slides at once.
        // Without WallJumpEnabled, space leaves vertical speed at 0.
        Game.Frames(1, 0, "space");
        Assert.True(anim.GetBool("WallSlide"));
        Assert.Equal(0, body.velocity.y);
        HeroKnight.WallJumpEnabled = true;
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        HeroKnight.DoubleJumpEnabled = true;
        Object.Destroy(GameObject.Find("Wall"));
        Game.Frames(2);
        // Velocity is zeroed before each press so that only the press sets it. The first airborne
        // press is the double jump at 7.5, and the second does nothing.
        body.velocity = new Vector2(0, 0);
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        body.velocity = new Vector2(0, 0);
        Game.Frames(1, 0, "space");
        Assert.Equal(0, body.velocity.y);
        // An Enemy-tagged box under the knight does not count as ground. The ledge does, and
        // landing on it restores both the jump and the double jump.
        Host.Box("Skeleton", "Enemy", 0, 5, 1, 1);
        Game.Frames(15);
        Assert.False(anim.GetBool("Grounded"));
        Host.Box("Ledge", "Untagged", 0, 5, 1, 0.2f);
        Game.Frames(1);
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        body.velocity = new Vector2(0, 0);
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        // The first roll holds 6 for 31 frames despite the axis at -1, and within 5 more frames
        // the input steers at -4. The second roll holds -6 for 34 frames and ends within 2, so a
        // roll lasts at least 34 frames and ends by 36.
        Game.Frames(1, 0, "left shift");
        Assert.Equal(6, body.velocity.x);
        Game.Frames(30, -1);
        Assert.Equal(6, body.velocity.x);
        Game.Frames(5, -1);
        Assert.Equal(-4, body.velocity.x);
        Game.Frames(1, 0, "left shift");
        Game.Frames(33, 1);
        Assert.Equal(-6, body.velocity.x);
        Game.Frames(2, 1);
        Assert.Equal(4, body.velocity.x);
        // With stopMovement set, the axis at -1 is ignored: velocity stays 4 and AnimState stays
        // at idle.
        HeroKnight.stopMovement = true;
        Game.Frames(1, -1);
        Assert.Equal(4, body.velocity.x);
        Assert.True(anim.GetBool("Grounded"));
        Assert.Equal(0, anim.GetInteger("AnimState"));
    }

    [Fact]
    public void SensorBanditCountsEveryContactAndReadsFalseWhileDisabled()
    {
        Game.Start("TutorialScene");
        GameObject sensor = Host.Box("Sensor", "Untagged", 10, 10, 1, 1);
        Sensor_Bandit bandit = sensor.AddComponent<Sensor_Bandit>();
        Host.Box("Skeleton", "Enemy", 10, 10, 1, 1).AddComponent<Rigidbody2D>();
        Game.Frames(1);
        // The sensor overlaps an Enemy-tagged box that has a body, so State reads true.
        // Disable(0.2) forces false, and 13 frames, about 0.217 s, outlast the 0.2 s window.
        Assert.True(bandit.State());
        bandit.Disable(0.2f);
        Game.Frames(1);
        Assert.False(bandit.State());
        Game.Frames(12);
        Assert.True(bandit.State());
    }

    [Fact]
    public void AttackComboStepsAndResetsAfterAGap()
    {
        GameObject knight = Game.Start("TutorialScene");
        Animator anim = knight.GetComponent<Animator>();
        PlayerAttackScript attack = knight.GetComponent<PlayerAttackScript>();
        Game.Frames(15);
        // Presses 30 frames apart step the combo through Attack1, 2 and 3 and then wrap to 1. Each
        // press plays the Attack clip and sets the private curAttack, which is read by reflection.
        foreach (string step in new[] { "Attack1", "Attack2", "Attack3", "Attack1" })
        {
            Game.Frames(1, 0, "mouse 0");
            Assert.Equal(step, anim.state);
            Assert.Equal("Attack", Game.Clip(knight));
            Assert.True((bool)typeof(PlayerAttackScript).GetField("curAttack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(attack));
            Game.Frames(29);
        }
        // The comma key also attacks. Pressed again only 10 frames later it is ignored, and after
        // a 70-frame gap the next attack restarts at Attack1.
        Game.Frames(1, 0, ",");
        Assert.Equal("Attack2", anim.state);
        Game.Frames(10);
        Game.Frames(1, 0, ",");
        Assert.Equal("Attack2", anim.state);
        Game.Frames(70);
        Game.Frames(1, 0, "mouse 0");
        Assert.Equal("Attack1", anim.state);
    }

    [Fact]
    public void SurfaceLandingWalkingAndDeathSounds()
    {
        // Falling from y 3 onto a Wood-tagged floor plays LandWood, and walking onto a
        // Grass-tagged box plays WalkGrass.
        GameObject knight = Game.Start("TutorialScene", 0, 3);
        Host.Box("Floor", "Wood", 0, 2.5f, 4, 1);
        Game.Frames(1);
        Assert.Equal("LandWood", Game.Clip(knight));
        Host.Box("Grass", "Grass", 0, 3.5f, 1, 1);
        Game.Frames(1, 1);
        Assert.Equal("WalkGrass", Game.Clip(knight));
        Game.Frames(15, 1);
        // The attack clip is still the clip after 90 frames of walking and is replaced by
        // WalkGrass within 12 more.
        Game.Frames(1, 0, "mouse 0");
        Game.Frames(90, 1);
        Assert.Equal("Attack", Game.Clip(knight));
        Game.Frames(12, 1);
        Assert.Equal("WalkGrass", Game.Clip(knight));
        // Setting isDead plays Death, and the flag is cleared within one frame.
        HeroKnight.isDead = true;
        Game.Frames(1);
        Assert.Equal("Death", Game.Clip(knight));
        Assert.False(HeroKnight.isDead);
    }

    [Fact]
    public void SconceSavesOnEAndPromptResetsOnLeaving()
    {
        GameObject knight = Game.Start("InsideScene1");
        // The sconce at x 1 is 2 wide, so it overlaps the knight at 0. Flames 0 and 2 of its three
        // are sampled.
        SconceScript sconce = Game.Sconce(1);
        GameObject prompt = sconce.Prompt;
        Text text = prompt.GetComponentInChildren<Text>();
        ParticleSystem[] flames = { sconce.transform.GetChild(0).GetComponent<ParticleSystem>(), sconce.transform.GetChild(2).GetComponent<ParticleSystem>() };
        // Wall jump is enabled before saving to show that the save copies it into WallJumpSave,
        // while DoubleJumpSave stays false.
        HeroKnight.WallJumpEnabled = true;
        Game.Frames(1);
        Assert.True(prompt.activeSelf);
        Assert.True(HeroKnight.TouchingSconce);
        Assert.False(flames[0].isPlaying);
        // Pressing E in InsideScene1 sets slot 1 of SconceActive and saves that scene and the
        // sconce's x 1 as the spawn. The flames start on the following frame.
        Game.Frames(1, 0, "e");
        Assert.Equal("Game Saved", text.text);
        Assert.True(HeroKnight.SconceActive[1]);
        Assert.Equal("InsideScene1", HeroKnight.SpawnSceneName);
        Assert.Equal(1, HeroKnight.SpawnPoint.x);
        Assert.True(HeroKnight.WallJumpSave);
        Assert.False(HeroKnight.DoubleJumpSave);
        Game.Frames(1);
        Assert.All(flames, f => Assert.True(f.isPlaying));
        // Moving the knight off the sconce hides the prompt and restores its original text.
        knight.transform.position = new Vector3(-5, 0, 0);
        Game.Frames(1);
        Assert.False(prompt.activeSelf);
        Assert.Equal("Press E: Stir Embers", text.text);
    }

    [Fact]
    public void AnimationEventsSpawnSlideDustOnTheFacingSideAndDestroy()
    {
        GameObject knight = Game.Start("TutorialScene", 0, 0, -1);
        // Facing -1 at the origin, the dust appears at (-0.35, 0.3) with x scale -1, and its
        // destroyEvent removes it by the next frame.
        knight.SendMessage("AE_SlideDust");
        GameObject dust = GameObject.Find("SlideDust(Clone)");
        Assert.Equal(-0.35f, dust.transform.position.x, 3);
        Assert.Equal(0.3f, dust.transform.position.y, 3);
        Assert.Equal(-1, dust.transform.localScale.x);
        dust.SendMessage("destroyEvent");
        Game.Frames(1);
        Assert.True(dust == null);
    }
}
