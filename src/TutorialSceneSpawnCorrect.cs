/*
 * Gives a full new-game reset when the tutorial scene starts with HeroKnight.stopMovement set:
 * every static flag shared across scenes returns to its starting value, so no abilities,
 * checkpoint, sconce, spike, boss or gate state carries over. Respawns into the tutorial with the
 * flag clear keep their state.
 */
using UnityEngine;

    public class TutorialSceneSpawnCorrect : MonoBehaviour
    {
        void Start()
        {
            if (HeroKnight.stopMovement) {
                MainCameraStart.Position = new Vector3(0f, 0f, 0f);
                SpikeLowerScript.pickedUp = false;
                SpikeLowerScript.pickedUpFinal = false;
                SpikeLowerScript.stopMoving = false;
                // Clearing the flag makes the reset run once per new game.
                HeroKnight.stopMovement = false;
                HeroKnight.DoubleJumpEnabled = false;
                HeroKnight.WallJumpEnabled = false;
                HeroKnight.PathWayEnabled = false;
                HeroKnight.TouchingSconce = false;
                // A new array holds five false entries, one per sconce slot (0 TutorialScene
                // through 4 OutsideScene), as HeroKnight declares it.
                HeroKnight.SconceActive = new bool[5];
                HeroKnight.SpawnSceneName = null;
                HeroKnight.SpawnPoint = new Vector3(0.0f, 0.0f, 0.0f);
                HeroKnight.WallJumpSave = false;
                HeroKnight.DoubleJumpSave = false;
                HeroKnight.SconceTouched = null;
                HeroKnight.isAttack = false;
                HeroKnight.isDead = false;
                HeroKnight.timeSinceAttack = 0.0f;
                FinalBossScript.isDead = false;
                FinalBossScript.isHit = false;
                PatrolBoss.isDead = false;
                BossMainCamera.isDead = false;
                GateScript.numEnemies = 0;
            }
        }

        void Update()
        {

        }

    }
