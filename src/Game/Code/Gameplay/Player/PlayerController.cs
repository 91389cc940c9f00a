/*
 * Drives the player forward each frame and controls its speed and score. Speed begins at the
 * tutorial speed, is tweened to the start speed when gameplay starts, then rises from StartSpeed
 * toward MaxSpeed along a curve as distance grows. Each time the transform passes the next segment
 * boundary, it raises the road-creation event. Stopping gameplay freezes movement, and OnContinue
 * lowers the travelled distance so the run resumes slower.
 */
using Game.Code.Configs;
using Game.Code.Core;
using Game.Code.Gameplay.Road;
using Game.Code.Utilities;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Code.Gameplay.Player
{
    public class PlayerController : ProtectTheCarSingleton<PlayerController>
    {
        [SerializeField]
        private PlayerCar playerCar;

        /// <summary>
        /// Z position at which the next road segment is requested; it moves ahead by one segment
        /// length each time.
        /// </summary>
        private float roadPoolStep;
        private float score;
        private bool isKilled;
        private float distance;
        private float maxSpeedAndPoint;
        private float speedMultiplier;

        private CustomConfig gameConfig => GameplayCore.Instance.GameConfig;
        public float Speed { get; private set; }
        /// <summary>
        /// Speed relative to the start speed; for example, StartSpeed 10 and Speed 15 give 1.5,
        /// which PlayerCar uses to scale its turn timing.
        /// </summary>
        public float SpeedFactor => Speed / GameplayCore.Instance.GameConfig.StartSpeed;
        public PlayerCar Car => playerCar;

        private void Awake()
        {
            GameplayCore.Instance.OnGameplayStart += InitialAcceleration;
            GameplayCore.Instance.OnGameplayStop += StopMovement;
        }

        private void Start()
        {
            Speed = gameConfig.TutorialSpeed;
            maxSpeedAndPoint = gameConfig.MaxSpeedAtPoint;
            roadPoolStep = gameConfig.RoadSegmentLength;
        }

        private void StopMovement()
        {
            isKilled = true;
        }

        private void InitialAcceleration()
        {
            // Tweens Speed from its current value, the tutorial speed at first, to StartSpeed over
            // 0.5 s.
            DOTween.To((x) => { Speed = x; }, Speed, gameConfig.StartSpeed, .5f);
        }

        private void SpeedUp()
        {
            if (!GameplayCore.Instance.IsInGameplay)
            {
                return;
            }

            distance += Speed * Time.deltaTime;
            // Progress toward max speed, clamped to 0..1; for example, a distance of 250 with
            // MaxSpeedAtPoint 500 gives 0.5, which the curve then shapes.
            var distanceFactor = Mathf.Clamp01(distance / maxSpeedAndPoint);
            Speed = Mathf.Lerp(gameConfig.StartSpeed, gameConfig.MaxSpeed,
                gameConfig.SpeedCurve.Evaluate(distanceFactor));
        }

        private void Update()
        {
            // Checked at most once per frame; with a segment length of 50, the event fires at z ≥
            // 50 and the threshold moves to 100.
            if (transform.position.z >= roadPoolStep)
            {
                GameplayCore.Instance.OnRoadCreate.Invoke();
                roadPoolStep += gameConfig.RoadSegmentLength;
            }

            SpeedUp();
            MoveForward();
        }

        private void MoveForward()
        {
            if (isKilled)
            {
                return;
            }
            
            transform.Translate(transform.forward * Speed * Time.deltaTime);
            if (GameplayCore.Instance.IsInGameplay)
            {
                // Score grows with the distance covered this frame times the multiplier, and only
                // while gameplay is running.
                float frameScore = Speed * Time.deltaTime * gameConfig.ScoreMultiplier;
                score += frameScore;
                GameplayCore.Instance.SetScore(score);
            }
        }

        public void OnContinue()
        {
            // Caps distance at MaxSpeedAtPoint, then scales it down; for example, distance 800,
            // cap 500 and factor 0.5 give 250, so speed falls back along the curve.
            distance = (distance > gameConfig.MaxSpeedAtPoint ? gameConfig.MaxSpeedAtPoint : distance) *
                       gameConfig.SlowDownFactor;
            isKilled = false;
            Car.Reset();
        }
    }
}
