/*
 * The host's part that the engine plays: builds objects in code as a scene would hold them. The
 * example and the tests share the knight prefab made here.
 */
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>Sets a field, serialized or public, as the editor would.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>An object with a box collider, at (x, y), under parent if one is given.</summary>
    public static GameObject Box(string name, string tag, float x, float y, float width, float height, GameObject parent = null)
    {
        GameObject box = new GameObject(name) { tag = tag };
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        if (parent != null)
            box.transform.parent = parent.transform;
        box.transform.position = new Vector3(x, y, 0);
        return box;
    }

    /// <summary>The knight prefab: kept out of the scene, so only MainCameraStart brings it in.</summary>
    public static GameObject KnightPrefab()
    {
        GameObject knight = new GameObject("HeroKnight") { tag = "Player" };
        HeroKnight hero = knight.AddComponent<HeroKnight>();
        knight.AddComponent<PlayerAttackScript>();
        knight.AddComponent<Animator>();
        knight.AddComponent<Rigidbody2D>();
        knight.AddComponent<SpriteRenderer>();
        knight.AddComponent<AudioSource>();
        BoxCollider2D body = knight.AddComponent<BoxCollider2D>();
        body.offset = new Vector2(0, 0.7f);
        body.size = new Vector2(0.6f, 1.2f);
        Box("GroundSensor", "Untagged", 0, 0, 0.3f, 0.1f, knight).AddComponent<Sensor_HeroKnight>();
        Box("WallSensor_R1", "Untagged", 0.35f, 0.9f, 0.1f, 0.3f, knight).AddComponent<Sensor_HeroKnight>();
        Box("WallSensor_R2", "Untagged", 0.35f, 0.3f, 0.1f, 0.3f, knight).AddComponent<Sensor_HeroKnight>();
        Box("WallSensor_L1", "Untagged", -0.35f, 0.9f, 0.1f, 0.3f, knight).AddComponent<Sensor_HeroKnight>();
        Box("WallSensor_L2", "Untagged", -0.35f, 0.3f, 0.1f, 0.3f, knight).AddComponent<Sensor_HeroKnight>();
        foreach (string clip in new[] { "Jump", "Attack", "WalkGrass", "LandGrass", "WalkStone", "LandStone", "WalkWood", "LandWood", "Death" })
            Set(hero, clip, new AudioClip(clip, 0.5f));
        GameObject dust = new GameObject("SlideDust");
        dust.AddComponent<DestroyEvent_HeroKnight>();
        World.MakePrefab(dust);
        Set(hero, "m_slideDust", dust);
        World.MakePrefab(knight);
        return knight;
    }

    /// <summary>The main camera, which spawns the knight prefab, and a ground box under the spawn point.</summary>
    public static MainCameraStart TutorialScene()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        MainCameraStart start = camera.AddComponent<MainCameraStart>();
        start.HeroKnightPrefab = KnightPrefab();
        Box("Ground", "Untagged", 0, -0.5f, 40, 1);
        return start;
    }
}
