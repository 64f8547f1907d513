/*
 * Covers scene flow and world objects through the Game helpers: exits, ability jars, spikes,
 * followers, menu buttons, music and the new-game reset. Local helpers build each object by hand
 * with the fields its script reads, such as a music Animator and waitTime for fades. Scene loads
 * are checked by stepping frames before and after the wait. Game.Start resets the shared statics,
 * so every scene a helper starts begins with cleared flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests
{
    static Animator Music() => new GameObject("Music").AddComponent<Animator>();

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Starts the scene with the knight at (x, y) and an exit box 0.5 above it that overlaps it.
    /// pickedUp is set first so callers can see whether the exit clears it. With a tag, the knight
    /// is moved far away and a box carrying that tag overlaps the exit instead.
    /// </summary>
    static Animator Exit(string scene, float x, float y = 0, string tag = null)
    {
        Game.Start(scene, x, y);
        SpikeLowerScript.pickedUp = true;
        Animator music = Music();
        SceneSwitch exit = Host.Box("Exit", "Untagged", x, y + 0.5f, 1, 1).AddComponent<SceneSwitch>();
        exit.musicAnim = music;
        exit.waitTime = 0.5f;
        if (tag != null)
        {
            Game.Knight.transform.position = new Vector3(40, 40, 0);
            Host.Box("Other", tag, x, y + 0.5f, 1, 1);
        }
        Game.Frames(1);
        return music;
    }

    [Fact]
    public void SceneExitFadesThenLoadsTheNextSceneAtItsEntry()
    {
        Animator music = Exit("TutorialScene", 7, 1);
        Assert.Equal("fadeOut2", music.state);
        // The entry x is derived from the exit: 7 - 5 × 16/9 × 1.8 = 7 - 16 = -9. The y keeps the
        // exit's 1, and facing is 1.
        Assert.Equal(7 - 5 * 16f / 9 * 1.8f, MainCameraStart.Position.x, 3);
        Assert.Equal(1, MainCameraStart.Position.y);
        Assert.Equal(1, MainCameraStart.facingDir);
        // waitTime 0.5 is 30 frames, so the scene is unchanged after 20 more frames and switched
        // after 40.
        Game.Frames(20);
        Assert.Equal("TutorialScene", Scene);
        Game.Frames(20);
        Assert.Equal("TutorialScene2", Scene);
    }

    [Fact]
    public void SceneExitTableRowsAndOtherColliders()
    {
        // Each row gives the scene, the exit point, the expected next scene and the expected
        // facing. Game.Seconds(0.5) runs 32 frames, past the 0.5 s wait.
        foreach (var (scene, x, y, next, facing) in new[] { ("TutorialScene2", 8f, 0f, "TutorialScene3", 1), ("TutorialScene2", -8f, 0f, "TutorialScene", -1),
            ("InsideScene1", 8f, 2f, "UpTopScene", 1), ("InsideScene2", 0f, -16f, "PitScene", 1), ("TrapScene", 8f, 0f, "NearTipTopScene", 1) })
        {
            Exit(scene, x, y);
            Game.Seconds(0.5f);
            Assert.Equal(next, Scene);
            Assert.Equal(facing, MainCameraStart.facingDir);
            // pickedUp stays true after every exit except the one out of TrapScene, which clears
            // it.
            Assert.Equal(scene != "TrapScene", SpikeLowerScript.pickedUp);
        }
        // An Enemy-tagged collider at the exit triggers nothing: after a second no fade has
        // started and the scene is the same.
        Animator music = Exit("TutorialScene", 7, 0, "Enemy");
        Game.Seconds(1);
        Assert.Equal("", music.state);
        Assert.Equal("TutorialScene", Scene);
    }

    static AbilityJarScript Jar(float x)
    {
        // The jar at (x, 0.5) overlaps the knight at the origin. It comes with its message, a
        // hidden path sprite and a far pathway whose collider is off.
        GameObject jar = Host.Box("Jar", "Untagged", x, 0.5f, 1, 1);
        jar.AddComponent<SpriteRenderer>();
        AbilityJarScript script = jar.AddComponent<AbilityJarScript>();
        script.uiObject = new GameObject("Message");
        script.path1 = new GameObject("Path");
        script.path1.AddComponent<SpriteRenderer>().enabled = false;
        script.pathway = Host.Box("Pathway", "Untagged", 50, 0, 1, 1);
        script.pathway.GetComponent<BoxCollider2D>().enabled = false;
        return script;
    }

    static AbilityJarScript Jar(string scene)
    {
        Game.Start(scene);
        AbilityJarScript script = Jar(0);
        // SomeMainCameras gets the jar's own path and pathway plus a wall sprite, so one pickup
        // can be checked across both scripts.
        SomeMainCameras cameras = Game.Camera.gameObject.AddComponent<SomeMainCameras>();
        cameras.mightDisappear = new GameObject("Wall");
        cameras.mightDisappear.AddComponent<SpriteRenderer>();
        cameras.path1 = script.path1;
        cameras.pathway = script.pathway;
        return script;
    }

    [Fact]
    public void AbilityJarsUnlockByScene()
    {
        // In PitScene the jar grants wall jump, hides itself, shows its message and hides the wall
        // sprite. Five seconds later the message is gone and the jar has moved.
        AbilityJarScript jar = Jar("PitScene");
        Game.Frames(2);
        Assert.True(HeroKnight.WallJumpEnabled);
        Assert.False(jar.GetComponent<SpriteRenderer>().enabled);
        Assert.False(jar.GetComponent<BoxCollider2D>().enabled);
        Assert.True(jar.uiObject.activeSelf);
        Assert.False(Game.Camera.GetComponent<SomeMainCameras>().mightDisappear.GetComponent<SpriteRenderer>().enabled);
        float y = jar.transform.position.y;
        Game.Seconds(5);
        Assert.False(jar.uiObject.activeSelf);
        Assert.NotEqual(y, jar.transform.position.y);
        jar.setDoubleActive();
        Game.Frames(2);
        Assert.False(jar.GetComponent<SpriteRenderer>().enabled);
        Assert.False(jar.uiObject.activeSelf);

        // In InsideScene2 the jar grants the pathway, showing the path sprite and enabling the
        // pathway collider.
        jar = Jar("InsideScene2");
        Game.Frames(2);
        Assert.True(HeroKnight.PathWayEnabled);
        Assert.True(jar.path1.GetComponent<SpriteRenderer>().enabled);
        Assert.True(jar.pathway.GetComponent<BoxCollider2D>().enabled);

        // In TrapScene the first pickup grants double jump and sets pickedUp but not
        // pickedUpFinal. A jar taken with double jump already held sets pickedUpFinal.
        jar = Jar("TrapScene");
        Game.Frames(2);
        Assert.True(HeroKnight.DoubleJumpEnabled);
        Assert.True(SpikeLowerScript.pickedUp);
        Assert.False(SpikeLowerScript.pickedUpFinal);
        Jar("TrapScene");
        HeroKnight.DoubleJumpEnabled = true;
        Game.Frames(1);
        Assert.True(SpikeLowerScript.pickedUpFinal);
    }

    [Fact]
    public void SpikesLowerWithThePickupAndTrapSpikesKillAndReset()
    {
        GameObject knight = Game.Start("TrapScene");
        GameObject spikes = new GameObject("Spikes");
        SpikeLowerScript lower = spikes.AddComponent<SpikeLowerScript>();
        lower.moveSpikesStart();
        // The trap spike is a child of the spikes at y 6.78, so it moves with them. The jar is
        // hidden as if already taken.
        SpikeColliderScript trap = Host.Box("TrapSpike", "Untagged", 20, 6.78f, 1, 1, spikes).AddComponent<SpikeColliderScript>();
        trap.mainCamera = Game.Camera.gameObject;
        trap.Light = Game.Light();
        AbilityJarScript jar = Jar(30);
        trap.DoubleJumpAbility = jar.gameObject;
        jar.GetComponent<SpriteRenderer>().enabled = false;
        // With pickedUp and double jump set, 60 frames lower the spikes by 1.2, checked to one
        // decimal. pickedUpFinal then keeps them from moving further.
        SpikeLowerScript.pickedUp = HeroKnight.DoubleJumpEnabled = true;
        Game.Frames(60);
        Assert.Equal(6.78f - 1.2f, spikes.transform.position.y, 1);
        SpikeLowerScript.pickedUpFinal = true;
        Game.Frames(30);
        Assert.Equal(6.78f - 1.2f, spikes.transform.position.y, 1);
        SpikeLowerScript.pickedUpFinal = false;
        // Standing on the trap removes double jump, freezes the spikes, shows the jar again and
        // disables the knight's script.
        Game.Knight.transform.position = trap.transform.position;
        Game.Frames(1);
        Assert.False(HeroKnight.DoubleJumpEnabled);
        Assert.True(SpikeLowerScript.stopMoving);
        Assert.True(jar.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Game.Knight.GetComponent<HeroKnight>().enabled);
        float y = spikes.transform.position.y;
        Game.Frames(30);
        Assert.Equal(y, spikes.transform.position.y);
        // After 182 frames the spikes are back at 6.78 and both flags are clear. The knight has
        // respawned in TutorialScene at x 0, since no spawn scene was saved.
        Game.Seconds(3);
        Assert.Equal(6.78f, spikes.transform.position.y);
        Assert.False(SpikeLowerScript.pickedUp || SpikeLowerScript.stopMoving);
        Assert.Equal("TutorialScene", Scene);
        Assert.Equal(0, Game.Knight.transform.position.x);
    }

    [Fact]
    public void NormalSpikeKillsAndRespawnsAndSpikeBallFalls()
    {
        GameObject knight = Game.Start("InsideScene2");
        NormalSpikeColliderScript spike = Host.Box("Spike", "Untagged", 5, 0.5f, 1, 1).AddComponent<NormalSpikeColliderScript>();
        spike.mainCamera = Game.Camera.gameObject;
        spike.Light = Game.Light();
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<SpikeBallMoveDown>();
        // Placed on the spike at x 5, the knight is destroyed within 13 frames. By frame 60 the
        // ball has fallen to about y -18.
        knight.transform.position = new Vector3(5, 0, 0);
        Game.Frames(13);
        Assert.True(knight == null);
        Game.Frames(47);
        Assert.Equal(-18, ball.transform.position.y, 0);
        // Seconds(3.5) is 212 frames. By then the knight is back and the ball still exists, and 32
        // frames later the ball is destroyed.
        Game.Seconds(3.5f);
        Assert.NotNull(Game.Knight);
        Assert.True(ball != null);
        Game.Seconds(0.5f);
        Assert.True(ball == null);
    }

    [Fact]
    public void FollowersTrackTheFirstKnightThatEnters()
    {
        GameObject knight = Game.Start("InsideScene1");
        // The trigger boxes at x -0.5 and 0.5 both overlap the knight at the origin.
        BoxCollider2D pos = Host.Box("KnightPos", "Untagged", -0.5f, 0.7f, 0.6f, 0.6f).AddComponent<KnightPos>().GetComponent<BoxCollider2D>();
        Host.Box("Wall", "Untagged", -1, 0.7f, 0.5f, 2);
        BoxCollider2D lightPos = Host.Box("KnightPosLight", "Untagged", 0.5f, 0.7f, 0.6f, 0.6f).AddComponent<KnightPosLight>().GetComponent<BoxCollider2D>();
        GameObject camera = new GameObject("InsideCamera");
        camera.transform.position = new Vector3(0, 5, 0);
        camera.AddComponent<InsideSceneCamera>();
        GameObject glow = new GameObject("Glow");
        glow.AddComponent<followPlayer>();
        Game.Frames(25);
        // Within 25 frames both boxes have turned their colliders off and set the shared Knight
        // transforms. The camera, which starts at y 5, has come down to between 1.5 and 2.5, and
        // the glow copies the knight's x.
        Assert.False(pos.enabled || lightPos.enabled);
        Assert.NotNull(InsideSceneCamera.Knight.GetComponentInParent<HeroKnight>());
        Assert.InRange(camera.transform.position.y, 1.5f, 2.5f);
        Assert.Equal(followPlayer.Knight.position.x, glow.transform.position.x);
        Game.Seconds(2);
        Assert.Equal(InsideSceneCamera.Knight.position.y, camera.transform.position.y, 1);
        // Once the knight is destroyed neither follower moves, so both stay at the 9 they are
        // given.
        Object.Destroy(knight);
        Game.Frames(1);
        glow.transform.position = camera.transform.position = new Vector3(9, 9, 0);
        Game.Frames(5);
        Assert.Equal(9, camera.transform.position.y);
        Assert.Equal(9, glow.transform.position.x);
    }

    [Fact]
    public void MenuButtonsAndTheEnd()
    {
        Game.Start("StartPageScene");
        ButtonControllerScript buttons = new GameObject("Buttons").AddComponent<ButtonControllerScript>();
        buttons.musicAnim = Music();
        buttons.waitTime = 0.5f;
        // Each button starts fadeOut, and its scene loads after the 0.5 s wait: unchanged after 20
        // frames, switched after 40.
        foreach (var (press, next) in new (System.Action, string)[] { (buttons.StartButton, "InstructionsScene"), (buttons.ContinueButton, "TutorialScene"),
            (buttons.ControlsButton, "ControlsScene"), (buttons.BackButton, "StartPageScene") })
        {
            string before = Scene;
            press();
            Assert.Equal("fadeOut", buttons.musicAnim.state);
            Game.Frames(20);
            Assert.Equal(before, Scene);
            Game.Frames(20);
            Assert.Equal(next, Scene);
        }
        buttons.QuitButton();
        Assert.True(Application.quitRequested);
        // The end box overlaps the knight at the origin, so one frame starts fadeOut3 and the wait
        // loads GameCompleteScene. HomeButton then returns to the start page.
        finalScene end = Host.Box("End", "Untagged", 0, 0.5f, 1, 1).AddComponent<finalScene>();
        end.musicAnim = Music();
        end.waitTime = 0.5f;
        Game.Frames(1);
        Assert.Equal("fadeOut3", end.musicAnim.state);
        Game.Seconds(0.5f);
        Assert.Equal("GameCompleteScene", Scene);
        end.HomeButton();
        Game.Seconds(0.5f);
        Assert.Equal("StartPageScene", Scene);
    }

    static AudioSource Song()
    {
        // The source has its own clip Own and an AudioScript whose Music clip is Menu, and one
        // frame lets the script act on them.
        AudioSource source = new GameObject("Song").AddComponent<AudioSource>();
        source.clip = new AudioClip("Own", 60);
        source.gameObject.AddComponent<AudioScript>().Music = new AudioClip("Menu", 60);
        Game.Frames(1);
        return source;
    }

    [Fact]
    public void MusicPlaysTheMenuClipOnlyOnTheStartPage()
    {
        // On the start page the source plays Menu. In TutorialScene it keeps and plays its own
        // clip.
        Game.Start("StartPageScene");
        AudioSource source = Song();
        Assert.Equal("Menu", source.clip.name);
        Assert.True(source.isPlaying);
        Game.Start("TutorialScene");
        source = Song();
        Assert.Equal("Own", source.clip.name);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void NewGameResetsEverySharedFlagAndOutsideSceneSavesAfter()
    {
        Game.Start("TutorialScene");
        // Every shared flag is set to a non-default value first so that the reset of each one can
        // be checked.
        HeroKnight.WallJumpEnabled = HeroKnight.DoubleJumpEnabled = HeroKnight.PathWayEnabled = HeroKnight.WallJumpSave = true;
        HeroKnight.SpawnSceneName = "UpTopScene2";
        HeroKnight.SconceActive[2] = SpikeLowerScript.pickedUp = SpikeLowerScript.pickedUpFinal = PatrolBoss.isDead = BossMainCamera.isDead = true;
        GateScript.numEnemies = 2;
        MainCameraStart.Position = new Vector3(5, 5, 0);
        // While stopMovement is false, a TutorialSceneSpawnCorrect frame leaves the flags as they
        // are. Once it is true, the next one resets them all, including the sconce slots, the gate
        // count and the camera position.
        new GameObject("Spawn").AddComponent<TutorialSceneSpawnCorrect>();
        Game.Frames(1);
        Assert.True(HeroKnight.WallJumpEnabled);
        HeroKnight.stopMovement = true;
        new GameObject("Spawn").AddComponent<TutorialSceneSpawnCorrect>();
        Game.Frames(1);
        Assert.False(HeroKnight.stopMovement || HeroKnight.WallJumpEnabled || HeroKnight.DoubleJumpEnabled || HeroKnight.PathWayEnabled || HeroKnight.WallJumpSave);
        Assert.False(SpikeLowerScript.pickedUp || SpikeLowerScript.pickedUpFinal || PatrolBoss.isDead || BossMainCamera.isDead);
        Assert.Null(HeroKnight.SpawnSceneName);
        Assert.Equal(new bool[5], HeroKnight.SconceActive);
        Assert.Equal(0, GateScript.numEnemies);
        Assert.Equal(0, MainCameraStart.Position.x);
        // After OutsideScene is loaded, a sconce at x 0 saves into slot 4 and records
        // OutsideScene, and its flames play on the next frame.
        SceneManager.LoadScene("OutsideScene");
        SconceScript sconce = Game.Sconce(0);
        Game.Frames(1);
        Game.Frames(1, 0, "e");
        Game.Frames(1);
        Assert.True(HeroKnight.SconceActive[4]);
        Assert.Equal("OutsideScene", HeroKnight.SpawnSceneName);
        Assert.True(sconce.transform.GetChild(1).GetComponent<ParticleSystem>().isPlaying);
    }
}
