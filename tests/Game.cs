/*
 * Test helpers: a fresh world with the game's shared flags at their starting values, the main
 * camera that spawns the knight from the shared prefab, and frames run with keys held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static MainCameraStart Camera;

    /// <summary>A fresh world in scene, with the camera, its ground and the knight spawned.</summary>
    public static GameObject Start(string scene, float x = 0, float y = 0, int facing = 1)
    {
        World.Reset();
        HeroKnight.stopMovement = HeroKnight.WallJumpEnabled = HeroKnight.DoubleJumpEnabled = HeroKnight.PathWayEnabled = false;
        HeroKnight.WallJumpSave = HeroKnight.DoubleJumpSave = HeroKnight.TouchingSconce = HeroKnight.isDead = HeroKnight.isAttack = false;
        HeroKnight.SconceActive = new bool[5];
        HeroKnight.SpawnSceneName = null;
        HeroKnight.SpawnPoint = new Vector3(0, 0, 0);
        HeroKnight.timeSinceAttack = 100;
        Patrol.isDead = PatrolBoss.isDead = FinalBossScript.isDead = FinalBossScript.isHit = FinalBossScript.isTp = BossMainCamera.isDead = false;
        SpikeLowerScript.pickedUp = SpikeLowerScript.pickedUpFinal = SpikeLowerScript.stopMoving = false;
        GateScript.numEnemies = 0;
        InsideSceneCamera.Knight = followPlayer.Knight = null;
        MainCameraStart.Position = new Vector3(x, y, 0);
        MainCameraStart.facingDir = facing;
        SceneManager.LoadScene(scene);
        Camera = Host.TutorialScene();
        Frames(2);
        return Knight;
    }

    public static GameObject Knight => GameObject.Find("HeroKnight(Clone)");

    /// <summary>Runs n frames of 1/60 s, holding the horizontal axis and pressing keys on each.</summary>
    public static void Frames(int n, float horizontal = 0, params string[] keys)
    {
        for (int i = 0; i < n; i++)
        {
            Input.SetHorizontal(horizontal);
            foreach (string key in keys)
                Input.Press(key);
            World.Step();
        }
    }

    public static void Seconds(float s) => Frames((int)(s * 60) + 2);
}
