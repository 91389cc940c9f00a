/*
 * Drag-controlled cursor: a touch down starts gameplay and begins a drag. While dragging, each
 * frame the cursor follows the finger's movement projected onto the road, scaled by
 * TouchSensitivity and clamped to the visible road area. It also runs the Bullet and Enlarge
 * powerups, showing a fill timer for each, with activation and deactivation driven by GameplayCore
 * events.
 */
using System.Collections;
using Game.Code.Core;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Game.Code.Gameplay.Player
{
    public class Player : MonoBehaviour
    {
        private bool isDragging;
        private Vector3 lastPosition;
        private Vector3 cachedTransform;
        /// <summary>
        /// Where the cursor stood after the last drag step, used to shift lastPosition by movement
        /// that did not come from the drag.
        /// </summary>
        private Vector3 lastTransformPosition;
        [SerializeField] private Image enlargeTimer;
        [SerializeField] private Image shotTimer;

        private Rigidbody rbody;
        private Color defaultColor;
        private Vector3 defaultScale;

        /// <summary>
        /// marginX holds horizontal world bounds; marginZ holds how far below and above the
        /// screen-centre road point the cursor may go.
        /// </summary>
        private MinMaxVector marginX;
        private MinMaxVector marginZ;
        
        [SerializeField] private float shrinkAnimationDuration = 0.5f;

        private void Awake()
        {
            Initialize();
            AddEventsListeners();
        }

        private void Update()
        {
            if (isDragging)
            {
                MovePlayer();
            }
        }

        private void OnDestroy()
        {
            RemoveEventsListeners();
        }

        private void Initialize()
        {
            defaultScale = transform.localScale;
            enlargeTimer.gameObject.SetActive(false);
            shotTimer.gameObject.SetActive(false);

            // Each timer image takes the button colour of its powerup from the powerup data list.
            enlargeTimer.color = GameplayCore.Powerups.PowerupList.Find(x => x.Type == PowerupType.Enlarge)
                .buttonColor;
            shotTimer.color = GameplayCore.Powerups.PowerupList.Find(x => x.Type == PowerupType.Bullet)
                .buttonColor;
            rbody = GetComponent<Rigidbody>();
        }

        private void DeactivatePowerup(PowerupType type)
        {
            switch (type)
            {
                case PowerupType.Bullet:
                    // StopAllCoroutines ends EnableShoot, along with any other coroutine on this
                    // component.
                    StopAllCoroutines();
                    break;
                case PowerupType.Enlarge:
                    // DOKill(true) completes the scale and timer tweens instead of stopping them
                    // midway.
                    transform.DOKill(true);
                    enlargeTimer.DOKill(true);
                    break;
            }
        }

        private void SetMargin()
        {
            // The screen corners and centre are raycast onto the road. Bottom-left and top-right
            // give the x range, and the centre's z distance to each edge sets how far the cursor
            // may move down and up.
            Vector3 worldPositionStartMargin = GetRoadWorldPosition(
                new Vector3(0, 0, 0));

            Vector3 worldPositionEndMargin = GetRoadWorldPosition(
                new Vector3(Screen.width, Screen.height, 0));

            Vector3 worldPositionCenterScreen = GetRoadWorldPosition(
                new Vector3(Screen.width / 2f, Screen.height / 2f, 0));

            marginX = new MinMaxVector(worldPositionStartMargin.x, worldPositionEndMargin.x);
            marginZ = new MinMaxVector(Mathf.Abs(worldPositionCenterScreen.z - worldPositionStartMargin.z), 
                worldPositionEndMargin.z - worldPositionCenterScreen.z);
        }

        private void ActivatePowerup(PowerupType type)
        {
            PowerupConfig config = GameplayCore.Instance.GameConfig.PowerupList.Find(x => x.Type == type);
            PowerupData data = GameplayCore.Powerups.PowerupList.Find(x => x.Type == type);

            switch (type)
            {
                case PowerupType.Bullet:
                    StartCoroutine(EnableShoot(data.Prefab, config));
                    break;
                case PowerupType.Enlarge:
                    EnlargeCursor(config);
                    break;
            }
        }

        private IEnumerator EnableShoot(GameObject powerupDataPrefab, PowerupConfig powerupConfig)
        {
            float bulletTime = 0;
            // Bonus sets shots per second. With Bonus 4 and Duration 2, deltaTime is 0.25 and
            // bullets fire at 0, 0.25 … 1.75 s, eight in all.
            float deltaTime = 1f / powerupConfig.Bonus;
            PowerupTimer(shotTimer, powerupConfig.Duration);
            while (bulletTime < powerupConfig.Duration)
            {
                GameObject bullet = ObjectPool.Instance.Spawn<GameObject>(powerupDataPrefab);
                bullet.transform.position = transform.position;
                // With the car at Top, the extra 180 degrees about Y points the bullet's local up
                // along -z instead of +z, reversing its flight.
                bullet.transform.localRotation = PlayerController.Instance.Car.CurrentPosition == PositionType.Top 
                    ? Quaternion.Euler(new Vector3(90, 180, 0)) 
                    : Quaternion.Euler(new Vector3(90, 0, 0));
                bulletTime += deltaTime;
                yield return new WaitForSeconds(deltaTime);
            }
            // Raising the event also reaches this component's own DeactivatePowerup through its
            // subscription.
            GameplayCore.Instance.OnPowerupDeactivated.Invoke(PowerupType.Bullet);
        }

        private void EnlargeCursor(PowerupConfig powerupConfig)
        {
            // The cursor grows to Bonus times its default scale in 0.25 s, so Bonus 1.5 gives
            // 1.5x.
            transform.DOScale(powerupConfig.Bonus * defaultScale, 0.25f)
                .SetEase(Ease.OutBack);
            PowerupTimer(enlargeTimer, powerupConfig.Duration);
            ShrinkCursor(powerupConfig.Duration);
        }

        private void ShrinkCursor(float powerupConfigDuration)
        {
            // The delay holds the enlarged size for the powerup's Duration; OnComplete then raises
            // the deactivation event.
            transform.DOScale(defaultScale, shrinkAnimationDuration)
                .SetEase(Ease.InOutBack)
                .OnComplete(DisableEnlarge)
                .SetDelay(powerupConfigDuration); 
        }

        private void PowerupTimer(Image timer, float duration)
        {
            timer.gameObject.SetActive(true);
            timer.fillAmount = 1;
            timer.DOFillAmount(0, duration).SetEase(Ease.Linear);
        }

        private void DisableEnlarge()
        {
            GameplayCore.Instance.OnPowerupDeactivated.Invoke(PowerupType.Enlarge);
        }

        private void AddEventsListeners()
        {
            TouchController.Instance.OnTouchUp += OnTapUp;
            TouchController.Instance.OnTouchDown += OnTapDown;

            GameplayCore.Instance.OnPowerupActivated += ActivatePowerup;
            GameplayCore.Instance.OnPowerupDeactivated += DeactivatePowerup;
            GameplayCore.Instance.OnGameplayContinue += ResetCursorPosition;

            // The margins need the road for their raycasts, so they are measured once the startup
            // road has spawned rather than in Awake.
            RoadGenerator.Instance.OnStartupRoadSpawned += SetMargin;
        }

        private void RemoveEventsListeners()
        {
            if (TouchController.Instance != null)
            {
                TouchController.Instance.OnTouchUp -= OnTapUp;
                TouchController.Instance.OnTouchDown -= OnTapDown;
            }

            // Unsubscribing from GameplayCore is skipped while it reports that it is quitting.
            if (GameplayCore.Instance != null && !GameplayCore.Instance.IsQuitting)
            {
                GameplayCore.Instance.OnPowerupActivated -= ActivatePowerup;
                GameplayCore.Instance.OnPowerupDeactivated -= DeactivatePowerup;
                GameplayCore.Instance.OnGameplayContinue -= ResetCursorPosition;
            }

            if (RoadGenerator.Instance != null)
            {
                RoadGenerator.Instance.OnStartupRoadSpawned -= SetMargin;
            }
        }

        private void ResetCursorPosition()
        {
            transform.localPosition = Vector3.forward * 5; //cursor initial position
        }

        private void OnTapDown()
        {
            // StartGameplay is called on every touch down, not only the first one.
            GameplayCore.Instance.StartGameplay();
            lastPosition = GetTouch();
            lastTransformPosition = transform.position;
            isDragging = true;
        }

        private void OnTapUp()
        {
            if (!GameplayCore.Instance.IsInGameplay)
            {
                return;
            }

            isDragging = false;
        }

        private Vector3 GetTouch()
        {
            return GetRoadWorldPosition(Input.mousePosition);
        }

        private Vector3 GetRoadWorldPosition(Vector3 position)
        {
            Ray ray = Camera.main.ScreenPointToRay(position);

            if (Physics.Raycast(ray, out RaycastHit hit, 100, LayerConverter.GetLayerMask(LayerType.Road)))
            {
                return hit.point;
            }

            // When the ray hits no road within 100 units, the cursor's own position is returned
            // instead.
            return transform.position;
        }

        private void MovePlayer()
        {
            if (!GameplayCore.Instance.IsInGameplay)
            {
                return;
            }

            Vector3 newPosition = GetTouch();

            // The z clamp is centred on the road point under the screen centre, recomputed every
            // frame.
            Vector3 defaultPosition = GetRoadWorldPosition(new Vector3(Screen.width / 2f, Screen.height / 2f));

            // Adding the cursor's movement since the last step to lastPosition cancels movement
            // the drag did not make, so it is not counted as finger movement.
            lastPosition += (transform.position - lastTransformPosition);
            Vector3 touchDistance = newPosition - lastPosition;
            // For example, a 1-unit finger move with sensitivity 2 moves the cursor 2 units before
            // clamping.
            touchDistance *= GameplayCore.Instance.GameConfig.TouchSensitivity;

            Vector3 targetPosition = transform.position + touchDistance;
            targetPosition.x = Mathf.Clamp(targetPosition.x, marginX.min, marginX.max);
            targetPosition.y = transform.position.y;
            targetPosition.z = Mathf.Clamp(targetPosition.z, defaultPosition.z - marginZ.min, defaultPosition.z + marginZ.max);
            
            transform.position = targetPosition;
            lastTransformPosition = targetPosition;
            lastPosition = newPosition;
        }
    }
}
