/*
 * Drives one bot racer's physics and looks. Init sets the bot's top speed and applies a skin's
 * colors and sprites. Spawn places the bot on the track with a starting push. Each FixedUpdate
 * pushes it along the path direction while it is near the ground, then caps its speed. The
 * parameterless Init, Activate and Deactivate move the bot between the Default and WithinLoop
 * layers.
 */
using UnityEngine;

using H.Games.DuneRacer.Configs.Store.Items;
using H.Games.DuneRacer.Output;
using H.Games.DuneRacer.Paths.Activables;
using H.Games.DuneRacer.Utilities;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class BotController : MonoBehaviour, IActivable, IDeactivable
    {
        [Header("Settings")]
        [SerializeField] float maxMoveVelocity = 1f;
        [SerializeField] float moveForce = 0.5f;
        [SerializeField, Range(0f, 1f)] float spawnVelocityRatio = 0.75f;
        [SerializeField] SpriteRenderer bodySprite = null;
        [SerializeField] SpriteRenderer decoratorSprite = null;
        [SerializeField] SpriteRenderer[] sprites = null;

        [Header("Dependencies")]
        [SerializeField] GroundController groundController = null;
        [SerializeField] SpriteRenderer flag = null;
        [SerializeField] TrailRenderer trailRenderer = null;
        [SerializeField] TextMesh textMesh = null;
        [SerializeField] SkinRotator skinRotator = null;

        SkinItemConfig skinConfig = null;
        Rigidbody2D rigidBody = null;
        BotPositionDisplay positionDisplay = null;

        public SkinItemConfig SkinConfig => skinConfig;

        void Awake()
        {
            rigidBody = GetComponent<Rigidbody2D>();
            positionDisplay = GetComponent<BotPositionDisplay>();
        }

        void Start()
        {
        }

        /// <summary>
        /// Overwrites the inspector top speed, so the speed the caller picks also sets the spawn
        /// speed and the clamp speed.
        /// </summary>
        public void Init(float speed, SkinItemConfig initConfig)
        {
            maxMoveVelocity = speed;
            skinConfig = initConfig;
            SetBodyColor(skinConfig.BodyColor.Default);
            SetGlowColor(skinConfig.GlowColor.Default);
            SetSprite(skinConfig.SkinSprite, skinConfig.SkinColor.Default);
            decoratorSprite.sprite = skinConfig.DecoratorSprite;
            skinRotator.ResetRotation();
            // The rotator is reset before its enabled state is set, so a skin that does not rotate
            // stays at the reset orientation.
            skinRotator.enabled = initConfig.IsRotating;
        }

        void SetBodyColor(Color color)
        {
            bodySprite.color = color;
        }

        void SetGlowColor(Color color)
        {
            // The text takes the full color. The trail and the sprites keep their own alpha and
            // take only the hue, and the trail's end alpha is forced to 0 so the trail fades out.
            textMesh.color = color;

            color.a = trailRenderer.startColor.a;
            trailRenderer.startColor = color;
            color.a = 0f;
            trailRenderer.endColor = color;

            foreach (var sprite in sprites)
            {
                color.a = sprite.color.a;
                sprite.color = color;
            }
        }

        void SetSprite(Sprite sprite, Color color)
        {
            flag.sprite = sprite;
            flag.color = color;
        }

        public void Spawn(Vector3 position)
        {
            transform.position = position;
            gameObject.SetActive(true);
            // Clearing the trail after the jump keeps it from drawing a streak from the bot's
            // previous place.
            trailRenderer.Clear();
            ApplySpawnVelocity();
        }

        void FixedUpdate()
        {
            ApplyForce();
            ClampVelocity();
        }

        void ApplyForce()
        {
            // No thrust is applied while the bot is airborne, but the clamp still runs.
            if (groundController.IsNearGround)
            {
                ApplyForce(groundController.GetPathDirection(), GetMoveForce());
            }
        }

        void ApplyForce(Vector2 direction, float force)
        {
            rigidBody.AddForce(direction * force);
        }

        float GetMoveForce()
        {
            return moveForce * Time.deltaTime;
        }

        void ClampVelocity()
        {
            // Caps speed, not direction: the velocity is rescaled to exactly maxMoveVelocity, and
            // only when it is above that value.
            if (rigidBody.velocity.magnitude > maxMoveVelocity)
            {
                rigidBody.velocity = rigidBody.velocity.normalized * maxMoveVelocity;
            }
        }

        void ApplySpawnVelocity()
        {
            // Starts the bot at a share of its top speed along the path; for example, top speed 8
            // with ratio 0.75 gives 6.
            rigidBody.velocity = groundController.GetPathDirection().normalized * maxMoveVelocity * spawnVelocityRatio;
        }

        public void ShowPosition()
        {
            positionDisplay.Show();
        }

        public void HidePosition()
        {
            positionDisplay.Hide();
        }

        public void Init()
        {
            gameObject.layer = LayersManager.Default;
        }

        public void Activate()
        {
            // Moves the bot only from Default to WithinLoop, and Deactivate only makes the reverse
            // move, so a bot on any other layer is left alone.
            if (gameObject.layer == LayersManager.Default)
            {
                gameObject.layer = LayersManager.WithinLoop;
            }
        }

        public void Deactivate()
        {
            if (gameObject.layer == LayersManager.WithinLoop)
            {
                gameObject.layer = LayersManager.Default;
            }
        }
    }
}
