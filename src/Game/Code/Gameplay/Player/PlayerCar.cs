/*
 * Moves the player car between lanes and road positions, and resolves its collisions with enemies.
 * A turn trigger builds a DOTween sequence that blocks the spawner while it runs, moves the car
 * one lane sideways or one road length forward or back, and updates CurrentLine or CurrentPosition
 * only when that move finishes. On hitting an enemy, a shield or GodMode kills the enemy and uses
 * up shield durability; otherwise the car burns, explodes and stops gameplay. Shield state follows
 * GameplayCore's powerup events, and Reset returns the car to its start state after a loss.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using Game.Code.Configs;
using Game.Code.Core;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Sound;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Code.Gameplay.Player
{
    public class PlayerCar : MonoBehaviour
    {
        private const string TURN_LEFT = "turnLeft";
        private const string TURN_RIGHT = "turnRight";
        private const string STOP = "stop";
        /// <summary>
        /// Number of explosion effects and sounds played in a row when the car is destroyed.
        /// </summary>
        private const int EXPLOSION_COUNT = 3;

        [SerializeField]
        private Shadow carShadow;
        [SerializeField]
        private Material burnedMaterial;
        /// <summary>
        /// Pooled shield instance attached as a child while the shield powerup is active; it stays
        /// referenced after it is despawned.
        /// </summary>
        private Shield shield;
        private Material defaultMaterial;
        private MeshRenderer mRenderer;
        private Animator carAnimator;
        private Rigidbody rbody;

        public LineType CurrentLine { get; private set; }
        public PositionType CurrentPosition { get; private set; }
        public UnityAction<MovementType> OnDirectionChanged;
        /// <summary>
        /// Set only by the shield powerup events; GodMode is a separate static switch checked
        /// alongside it.
        /// </summary>
        public bool IsImmortal { get; private set; }

        public static bool GodMode { get; set; }

        /// <summary>
        /// Enemy kills the current shield can still absorb; for example, a Bonus of 3 lets the
        /// shield take three kills, and the third one hides it.
        /// </summary>
        private float shieldDurability;

        private void Awake()
        {
            carAnimator = GetComponent<Animator>();
            rbody = GetComponent<Rigidbody>();
            mRenderer = GetComponent<MeshRenderer>();
            // Cached before Reset runs, because Reset assigns this material back; the renderer and
            // rigidbody must also be fetched before Reset.
            defaultMaterial = mRenderer.sharedMaterial;
            GameplayCore.Instance.OnPowerupActivated += EnablePowerup;
            GameplayCore.Instance.OnPowerupDeactivated += DisablePowerup;
            Reset();
        }

        private void DisablePowerup(PowerupType type)
        {
            if (type == PowerupType.Shield)
            {
                IsImmortal = false;
                if (shield != null)
                {
                    ObjectPool.Instance.Despawn(shield.gameObject);
                }
            }
        }

        private void EnablePowerup(PowerupType type)
        {
            if (type == PowerupType.Shield)
            {
                // List.Find returns null when no entry matches, so both powerup lists need a
                // Shield entry for this to work.
                shield = ObjectPool.Instance.Spawn<Shield>(
                    GameplayCore.Powerups.PowerupList.Find(x => x.Type == PowerupType.Shield).Prefab);
                shield.transform.position = transform.position;
                // Parenting makes the shield follow the car as it drives and changes lanes.
                shield.transform.SetParent(transform);
                shieldDurability = GameplayCore.Instance.GameConfig.PowerupList.Find(x => x.Type == type).Bonus;
                IsImmortal = true;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.layer == LayerConverter.GetLayerId(LayerType.Turn))
            {
                // Scales the turn animations with the current speed; for example, a SpeedFactor of
                // 1.5 plays them 1.5 times faster.
                carAnimator.speed = PlayerController.Instance.SpeedFactor;
                var turn = other.GetComponent<Turn>();
                // Disabling the collider stops the same turn from firing again while the car is
                // still inside it.
                turn.DisableCollider();
                Sequence sequence = DOTween.Sequence();
                // Spawning is blocked from the start of the move until OnTurnComplete runs.
                sequence.OnStart(Spawner.Instance.BlockSpawner);
                switch (turn.TurnDirection)
                {
                    case MovementType.Left:
                        // Relative one-lane shift after a 1 s delay, lasting 1 / SpeedFactor
                        // seconds (0.5 s at SpeedFactor 2); CurrentLine still shows the old lane
                        // until the shift completes.
                        sequence.Append(transform.DOLocalMoveX(-CustomConfig.LINE_WIDTH, 1 / PlayerController.Instance.SpeedFactor).SetRelative()
                            .SetEase(Ease.InOutBack).SetDelay(1f).OnComplete(() => CurrentLine--));
                        carAnimator.SetBool(TURN_LEFT, true);
                        break;
                    case MovementType.Right:
                        sequence.Append(transform.DOLocalMoveX(CustomConfig.LINE_WIDTH, 1 / PlayerController.Instance.SpeedFactor).SetRelative()
                            .SetEase(Ease.InOutBack).SetDelay(1f).OnComplete(() => CurrentLine++));
                        carAnimator.SetBool(TURN_RIGHT, true);
                        break;
                    case MovementType.Forward:
                        // Forward moves take twice as long as a lane shift at the same
                        // SpeedFactor.
                        sequence.Append(transform.DOLocalMoveZ(CustomConfig.ROAD_HEIGHT, 2 / PlayerController.Instance.SpeedFactor).SetRelative()
                            .SetEase(Ease.OutBack).SetDelay(1f).OnComplete(() => CurrentPosition++));
                        break;
                    case MovementType.Backward:
                        // Duration depends on absolute Speed rather than SpeedFactor; at Speed 15
                        // the move back takes 0.75 s.
                        sequence.Append(transform.DOLocalMoveZ(-CustomConfig.ROAD_HEIGHT, 11.25f / PlayerController.Instance.Speed).SetRelative()
                            .SetEase(Ease.Linear).SetDelay(1f).OnComplete(() => CurrentPosition--));
                        carAnimator.SetBool(STOP, true);
                        break;
                }

                // Runs after the appended move finishes, including its 1 s delay.
                sequence.OnComplete(OnTurnComplete);

                OnDirectionChanged.Invoke(turn.TurnDirection);
            }
        }

        private void OnTurnComplete()
        {
            Spawner.Instance.UnblockSpawner();
            TurnOffLights();
        }

        private void OnCollisionEnter(Collision other)
        {
            if (other.gameObject.layer == LayerConverter.GetLayerId(LayerType.Enemy))
            {
                if (IsImmortal || GodMode)
                {
                    var enemy = other.gameObject.GetComponent<Enemy>();
                    if (!enemy.IsKilled)
                    {
                        enemy.KillEnemy();
                        if (shield != null && shield.gameObject.activeSelf)
                        {
                            shieldDurability--;
                            // Finishes and removes the tweens that target this transform, so
                            // repeated hits do not stack scale pulses.
                            transform.DOKill(true);
                            if (shieldDurability <= 0f)
                            {
                                // Hide only sets an animator trigger; IsImmortal stays true until
                                // the shield deactivation event arrives.
                                shield.Hide();
                            }
                            else
                            {
                                // Relative 0.1 scale pulse over 0.5 s; with Flash eases an even
                                // flash count of 2 ends back at the starting scale.
                                transform.DOScale(0.1f, 0.5f).SetRelative().SetEase(Ease.OutFlash, 2, 0);
                            }
                        }
                    }
                }
                else
                {
                    // The shared material is swapped, and Reset puts the cached default back.
                    mRenderer.sharedMaterial = burnedMaterial;

                    // Uses the first contact point as the centre of the explosion.
                    ExplodeCar(other.contacts[0].point);

                    GameplayCore.Instance.StopGameplay();
                }
            }
        }

        private void ExplodeCar(Vector3 collisionPosition)
        {
            carShadow.gameObject.SetActive(false);
            StartCoroutine(ExplosionSequence(collisionPosition));
            // The rigidbody must stop being kinematic for the explosion force to move it; Reset
            // makes it kinematic again.
            rbody.isKinematic = false;
            // Force 500 from the hit point, radius 3, upward modifier 2, so the car is thrown up
            // and away.
            rbody.AddExplosionForce(500, collisionPosition, 3, 2);
        }

        private IEnumerator ExplosionSequence(Vector3 collisionPosition)
        {
            for (int i = 0; i < EXPLOSION_COUNT; i++)
            {
                SoundController.Instance.PlaySound(SoundType.TruckExplosion);
                var explosion =
                    ObjectPool.Instance.Spawn<ParticleSystem>(GameplayCore.Particles.TruckExplosion.gameObject);
                // Each explosion is placed at a random point within ±2 units of the hit on x and
                // z.
                explosion.transform.position = new Vector3(collisionPosition.x + Random.Range(-2f, 2f),
                    collisionPosition.y, collisionPosition.z + Random.Range(-2f, 2f));
                // A random 0–0.3 s gap separates the explosions.
                yield return new WaitForSeconds(Random.Range(0f, 0.3f));
            }
        }

        private void TurnOffLights()
        {
            // Clears all three animator flags whatever kind of move set them.
            carAnimator.SetBool(STOP, false);
            carAnimator.SetBool(TURN_LEFT, false);
            carAnimator.SetBool(TURN_RIGHT, false);
        }

        /// <summary>
        /// Puts the car back at its local origin in the middle lane at the bottom position, with
        /// its normal material, kinematic physics and shadow.
        /// </summary>
        public void Reset()
        {
            mRenderer.sharedMaterial = defaultMaterial;
            transform.localPosition = Vector3.zero;
            transform.rotation = Quaternion.identity;
            CurrentLine = LineType.Middle;
            CurrentPosition = PositionType.Bottom;
            rbody.isKinematic = true;
            carShadow.gameObject.SetActive(true);
        }

        /// <summary>
        /// GodMode is static, so the toggle affects every PlayerCar.
        /// </summary>
        public static void ToggleImmortal()
        {
            GodMode = !GodMode;
        }
    }
}
