/*
 * Pooled enemy car. SetUp places it relative to the last spawned preset and starts LaunchCar,
 * which waits out the start delay, follows a spline through the path points if there are enough,
 * then drives straight ahead for good. The car returns to ObjectPool after being killed, when
 * gameplay continues, or when it is off screen beyond the camera bound on the side the player is
 * heading. Refresh resets flags, layer and physics for reuse. A kill comes from a powerup-layer
 * hit or from KillEnemy, and cash is paid at most once, only by cars that carry a BonusText.
 */
using CalsaLio.API;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Sound;
using Game.Code.Utilities;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace Game.Code.Gameplay.Cars
{
    public class Enemy : MonoBehaviour, IPoolObject
    {
        /// <summary>
        /// Number of segments the spline is built with; the line's point list is given capacity
        /// PATH_DENSITY + 1.
        /// </summary>
        private const int PATH_DENSITY = 250;

        private float velocity;

        [SerializeField]
        protected Shadow shadow;

        private MeshRenderer mRenderer;
        protected Rigidbody rbody;
        private AudioSource audioSFX;
        private float startDelay;

        public bool IsKilled { get; protected set; }

        protected Coroutine moveCoroutine;
        protected Coroutine explodeCoroutine;

        /// <summary>
        /// World-space points: the spawn position followed by each path point, built by GetPath.
        /// </summary>
        private Vector3[] path;
        /// <summary>
        /// Created on first launch and reused on later pool spawns.
        /// </summary>
        private VectorLine line;
        /// <summary>
        /// Makes Despawn run once per Refresh, even if Explode and a continue both try to return
        /// the car.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// Stops a double payout when a DynamicEnemy hit and KillEnemy both call PayCash.
        /// </summary>
        private bool isCashPaid;

        private void Awake()
        {
            rbody = GetComponent<Rigidbody>();
            mRenderer = GetComponent<MeshRenderer>();
            audioSFX = GetComponent<AudioSource>();
            SetupShadow();

            // Subscriptions are made once per pooled instance and remain while the car sits in the
            // pool; Despawn's isActive guard makes those calls harmless, and Refresh restores the
            // layer DisableCar changes.
            Spawner.Instance.OnPresetSpawn += OnNextPresetSpawn;

            PlayerController.Instance.Car.OnDirectionChanged += UpdateCars;
            // Wrecks move to a non-colliding layer on stop; Refresh puts the car back on the Enemy
            // layer.
            GameplayCore.Instance.OnGameplayStop += DisableCar;
            GameplayCore.Instance.OnGameplayContinue += Despawn;
        }

        private void DisableCar()
        {
            gameObject.layer = LayerConverter.GetLayerId(LayerType.IgnoreCollision);
        }

        private void OnDestroy()
        {
            if (GameplayCore.Instance.IsQuitting == false)
            {
                Spawner.Instance.OnPresetSpawn -= OnNextPresetSpawn;
                PlayerController.Instance.Car.OnDirectionChanged -= UpdateCars;
                GameplayCore.Instance.OnGameplayStop -= DisableCar;
                GameplayCore.Instance.OnGameplayContinue -= Despawn;
            }
        }

        private void SetupShadow()
        {
            // Replaces the serialized prefab reference with a pooled shadow instance parented to
            // this car.
            shadow = ObjectPool.Instance.Spawn<Shadow>(shadow.gameObject);
            shadow.transform.SetParent(transform);
            shadow.SetTarget(transform);
        }

        private void OnNextPresetSpawn()
        {
            if (IsCarAhead(PlayerController.Instance.Car.CurrentPosition) || IsCarBehind(PlayerController.Instance.Car.CurrentPosition))
            {
                DespawnInvisible();
            }
        }

        private void UpdateCars(Road.MovementType direction)
        {
            if (IsCarAhead(direction) || IsCarBehind(direction))
            {
                DespawnInvisible();
            }
        }

        private void DespawnInvisible()
        {
            // Only cars the camera isn't rendering are removed, so nothing vanishes on screen.
            if (mRenderer.isVisible)
            {
                return;
            }

            Despawn();
        }

        /// <summary>
        /// Ahead means beyond the camera's top world z while the player is at the top or moving
        /// forward; behind mirrors this with the bottom bound.
        /// </summary>
        private bool IsCarAhead(Road.PositionType type)
        {
            return type == Road.PositionType.Top && transform.position.z > CameraExtension.TopWorldPosition(Camera.main);
        }

        private bool IsCarAhead(Road.MovementType direction)
        {
            return direction == Road.MovementType.Forward && transform.position.z > CameraExtension.TopWorldPosition(Camera.main);
        }

        private bool IsCarBehind(Road.PositionType type)
        {
            return type == Road.PositionType.Bottom && transform.position.z < CameraExtension.BottomWorldPosition(Camera.main);
        }

        private bool IsCarBehind(Road.MovementType direction)
        {
            return direction == Road.MovementType.Backward && transform.position.z < CameraExtension.BottomWorldPosition(Camera.main);
        }

        protected void Despawn()
        {
            if (isActive == false)
            {
                return;
            }
            isActive = false;
            ObjectPool.Instance.Despawn(gameObject);
        }

        protected virtual void OnCollisionEnter(Collision other)
        {
            if (IsPowerupHit(other.gameObject.layer))
            {
                KillEnemy();
            }
        }

        public virtual void KillEnemy()
        {
            PayCash();
            SoundController.Instance.PlaySound(SoundType.CarExplosion);
            IsKilled = true;
            // Movement stops first, so the released rigidbody is no longer driven by the
            // coroutine.
            StopCoroutine(moveCoroutine);
            shadow.gameObject.SetActive(false);
            rbody.constraints = RigidbodyConstraints.None;

            // Unity can't start a coroutine on an inactive object, so an inactive car gets no
            // explosion effect or despawn from here.
            if (gameObject.activeSelf)
            {
                explodeCoroutine = StartCoroutine(Explode());
            }
        }

        protected void PayCash()
        {
            // Only cars with a BonusText child pay; with CashCarBonus 50 the first call adds 50
            // soft currency and any later call returns early.
            if (isCashPaid || GetComponentInChildren<BonusText>() == null)
            {
                return;
            }
            isCashPaid = true;
            HApi.Economy.AddSoftCurrency(GameplayCore.Instance.GameConfig.CashCarBonus);
            var effect = ObjectPool.Instance.Spawn<Transform>(GameplayCore.Particles.CashExplosion.gameObject);
            effect.position = transform.position;
        }

        private IEnumerator Explode()
        {
            var explosion = ObjectPool.Instance.Spawn<Transform>(GameplayCore.Particles.PowerupExplosion.gameObject);
            explosion.transform.position = transform.position;

            // The short wait lets the explosion effect appear before the car returns to the pool.
            yield return new WaitForSeconds(.1f);

            Despawn();
        }

        private bool IsPowerupHit(int targetLayer)
        {
            return targetLayer == LayerConverter.GetLayerId(LayerType.Powerup);
        }

        protected static bool IsCriticalHit(int targetLayer)
        {
            return targetLayer == LayerConverter.GetLayerId(LayerType.Cursor)
                || targetLayer == LayerConverter.GetLayerId(LayerType.Player)
                || targetLayer == LayerConverter.GetLayerId(LayerType.Enemy);
        }

        private IEnumerator LaunchCar()
        {
            yield return new WaitForSeconds(startDelay);

            // A spline needs the spawn point plus at least two path points; with fewer the car
            // drives straight at once.
            if (path.Length > 2)
            {
                if (line == null)
                {
                    line = new VectorLine("Spline", new List<Vector3>(PATH_DENSITY + 1), 2, LineType.Continuous);
                }
                line.MakeSpline(path, PATH_DENSITY, false);

                float dist = 0f;
                // Each frame advances velocity × deltaTime along the spline, e.g. 10 × 0.02 = 0.2
                // units, and faces the next sampled point. Scaled time means the car halts while
                // timeScale is 0.
                while (dist < line.GetLength())
                {
                    transform.position = line.GetPoint3D(dist);
                    dist += Time.deltaTime * velocity;
                    var nextPosition = line.GetPoint3D(dist);
                    transform.LookAt(nextPosition);
                    yield return null;
                }
            }

            while (true)
            {
                // Translate works in local space, so the car keeps its last spline heading.
                transform.Translate(Vector3.forward * velocity * Time.deltaTime);
                yield return null;
            }
        }

        public void Refresh()
        {
            isActive = true;
            IsKilled = false;
            isCashPaid = false;

            // Leftover coroutines from the previous use are stopped so an old explosion can't
            // despawn the reused car.
            if (explodeCoroutine != null)
            {
                StopCoroutine(explodeCoroutine);
            }

            if (moveCoroutine != null)
            {
                StopCoroutine(moveCoroutine);
            }

            gameObject.layer = LayerConverter.GetLayerId(LayerType.Enemy);
            shadow.gameObject.SetActive(true);
            // Hits set constraints to None, so the rotation lock and velocity are restored here.
            rbody.constraints = RigidbodyConstraints.FreezeRotation;
            rbody.velocity = Vector3.zero;
            transform.rotation = Quaternion.identity;
        }

        public void SetUp(CarData enemy, float lastSpawnedPosition)
        {
            // Preset positions shift forward along z by the last spawn offset, e.g. preset z 5
            // with offset 100 gives z 105. Position and rotation must be set before GetPath, which
            // reads the transform.
            transform.position = enemy.CarTransform.position + Vector3.forward * lastSpawnedPosition;
            transform.rotation = enemy.CarTransform.rotation;
            path = GetPath(enemy.PathTransforms);
            startDelay = enemy.StartDelay;

            // Speed scales with the player only during a run; Velocity 8 with SpeedFactor 1.5
            // gives 12, and before the start it stays 8.
            velocity = enemy.Velocity * (!GameplayCore.Instance.IsInGameplay ? 1f : PlayerController.Instance.SpeedFactor);
            moveCoroutine = StartCoroutine(LaunchCar());
        }

        private Vector3[] GetPath(List<Transform> pathTransforms)
        {
            var path = new Vector3[pathTransforms.Count + 1];
            path[0] = transform.position;

            for (int i = 0; i < pathTransforms.Count; i++)
            {
                var pathPoint = pathTransforms[i];
                // Each point's local x and z map onto the car's right and forward axes, ignoring
                // y; a car at (0,0,100) facing +z with point (2,0,10) gives (2,0,110).
                path[i + 1] = transform.position + transform.forward * pathPoint.localPosition.z + transform.right * pathPoint.localPosition.x;
            }

            return path;
        }
    }
}
