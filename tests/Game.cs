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
        PatrolBoss.isDead = FinalBossScript.isDead = FinalBossScript.isHit = FinalBossScript.isTp = BossMainCamera.isDead = false;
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

    public static string Clip(GameObject o) => o.GetComponent<AudioSource>().clip?.name;

    /// <summary>An enemy as its scene holds it: T on a root with a sight box, a body capsule and a
    /// ground detection point ahead of its feet; the camera and light that its respawn uses.</summary>
    public static T Enemy<T>(string tag, float x, float y, bool right, float sight = 4) where T : MonoBehaviour, new()
    {
        GameObject enemy = Host.Box(typeof(T).Name, tag, x, y, sight, 1.2f);
        enemy.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.6f);
        CapsuleCollider2D capsule = enemy.AddComponent<CapsuleCollider2D>();
        capsule.offset = new Vector2(0, 0.6f);
        capsule.size = new Vector2(0.6f, 1.2f);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<Rigidbody2D>();
        T script = enemy.AddComponent<T>();
        GameObject detection = Child("Ground Detection", enemy);
        detection.transform.localPosition = new Vector3(0.6f, -0.05f, 0);
        Host.Set(script, "groundDetection", detection.transform);
        Host.Set(script, "startDirRight", right);
        Host.Set(script, "speed", 0f);
        foreach (string clip in new[] { "Death", "Hit", "Tp" })
            if (typeof(T).GetField(clip) != null)
                Host.Set(script, clip, new AudioClip(clip, 0.5f));
        if (typeof(T).GetField("mainCamera") != null)
        {
            Host.Set(script, "mainCamera", Camera.gameObject);
            Host.Set(script, "Light", Light());
        }
        return script;
    }

    /// <summary>The light that follows the knight, its collider off as after its first entry.</summary>
    public static GameObject Light()
    {
        GameObject light = GameObject.Find("Light");
        if (light == null)
        {
            light = Host.Box("Light", "Untagged", 50, 50, 1, 1);
            light.AddComponent<KnightPosLight>();
            light.GetComponent<BoxCollider2D>().enabled = false;
        }
        return light;
    }

    /// <summary>A skeleton whose attack box, child of it, kills the player that it faces.</summary>
    public static Patrol Skeleton(float x, bool right)
    {
        Patrol skeleton = Enemy<Patrol>("Enemy", x, 0, right);
        GameObject attack = Host.Box("AttackDist", "Enemy", x + 0.8f, 0.6f, 1, 1, skeleton.gameObject);
        attack.GetComponent<BoxCollider2D>().enabled = false;
        attackDistanceScript script = attack.AddComponent<attackDistanceScript>();
        script.mainCamera = Camera.gameObject;
        script.Light = Light();
        skeleton.attackDist = attack;
        return skeleton;
    }

    /// <summary>A sconce at (x, 0.5) with its three flames and its prompt, whose child holds the text.</summary>
    public static SconceScript Sconce(float x)
    {
        GameObject prompt = new GameObject("Prompt");
        Child("PromptText", prompt).AddComponent<UnityEngine.UI.Text>();
        GameObject sconce = Host.Box("Sconce", "Sconce", x, 0.5f, 2, 2);
        SconceScript script = sconce.AddComponent<SconceScript>();
        script.Prompt = prompt;
        for (int i = 0; i < 3; i++)
            Child("Flame", sconce).AddComponent<ParticleSystem>();
        return script;
    }

    public static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
