using UnityEngine;
using Xunit;

public class KnightTests
{
    [Fact]
    public void J1_CameraSpawnsKnightAtPositionFacingBySignAndRespawnsOnSetFirstTrue()
    {
        GameObject knight = Game.Start("TutorialScene", 2, 0, -5);
        Assert.Equal(2, knight.transform.position.x);
        Assert.True(knight.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-1, knight.GetComponent<HeroKnight>().m_facingDirection);
        Object.Destroy(knight);
        Game.Camera.setFirstTrue();
        Game.Frames(1);
        Assert.NotNull(Game.Knight);
    }

    [Fact]
    public void J2_RunJumpAndIdle()
    {
        GameObject knight = Game.Start("TutorialScene");
        Animator anim = knight.GetComponent<Animator>();
        Rigidbody2D body = knight.GetComponent<Rigidbody2D>();
        Assert.True(anim.GetBool("Grounded"));
        Game.Frames(1, 1);
        Assert.Equal(4, body.velocity.x);
        Assert.Equal(1, anim.GetInteger("AnimState"));
        Game.Frames(1, -1);
        Assert.Equal(-4, body.velocity.x);
        Assert.True(knight.GetComponent<SpriteRenderer>().flipX);
        Game.Frames(4);
        Assert.Equal(0, anim.GetInteger("AnimState"));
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
    public void J2_RollWallSlideDoubleJumpAndStopMovement()
    {
        GameObject knight = Game.Start("TutorialScene", 0, 5);
        Animator anim = knight.GetComponent<Animator>();
        Rigidbody2D body = knight.GetComponent<Rigidbody2D>();
        Host.Box("Wall", "Untagged", 0.4f, 6, 0.2f, 2);
        Game.Frames(1, 0, "space");
        Assert.True(anim.GetBool("WallSlide"));
        Assert.Equal(0, body.velocity.y);
        HeroKnight.WallJumpEnabled = true;
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        HeroKnight.DoubleJumpEnabled = true;
        Object.Destroy(GameObject.Find("Wall"));
        Game.Frames(2);
        body.velocity = new Vector2(0, 0);
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        body.velocity = new Vector2(0, 0);
        Game.Frames(1, 0, "space");
        Assert.Equal(0, body.velocity.y);
        Host.Box("Skeleton", "Enemy", 0, 5, 1, 1);
        Game.Frames(15);
        Assert.False(anim.GetBool("Grounded"));
        Host.Box("Ledge", "Untagged", 0, 5, 1, 0.2f);
        Game.Frames(1);
        Game.Frames(1, 0, "space");
        Assert.Equal(7.5f, body.velocity.y);
        Game.Frames(1, 0, "left shift");
        Assert.Equal(6, body.velocity.x);
        Game.Frames(30, -1);
        Assert.Equal(6, body.velocity.x);
        Game.Frames(5, -1);
        Assert.Equal(-4, body.velocity.x);
        HeroKnight.stopMovement = true;
        Game.Frames(1, 1);
        Assert.Equal(-4, body.velocity.x);
        Assert.True(anim.GetBool("Grounded"));
        Assert.Equal(0, anim.GetInteger("AnimState"));
    }

    [Fact]
    public void SensorBanditCountsEveryContactAndReadsFalseWhileDisabled()
    {
        Game.Start("TutorialScene");
        GameObject sensor = Host.Box("Sensor", "Untagged", 10, 10, 1, 1);
        Sensor_Bandit bandit = sensor.AddComponent<Sensor_Bandit>();
        Host.Box("Skeleton", "Enemy", 10, 10, 1, 1);
        Game.Frames(1);
        Assert.True(bandit.State());
        bandit.Disable(0.2f);
        Game.Frames(1);
        Assert.False(bandit.State());
        Game.Frames(12);
        Assert.True(bandit.State());
    }
}
