/*
 * Tracks whether a body rests on the path and reports takeoffs and landings. Trigger enter and
 * exit keep a list of touching path-tagged colliders. When an exit leaves that list empty,
 * OnJumped fires and landing is rearmed, so the next collision with a path-tagged object fires
 * OnLanded once, with the impact angle and the speed from the last physics step. Raycasts against
 * path layers, chosen by this object's layer, give the path direction under the body and tell
 * whether the path lies above it.
 */
using System.Collections.Generic;

using H.Games.DuneRacer.Extensions;
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Utilities;

using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class GroundController : MonoBehaviour, IContinueAware
    {
        public UnityAction OnJumped;
        /// <summary>
        /// Receives the angle in degrees, from 0 to 180, between the path tangent at the contact
        /// and the velocity before impact, then that velocity's magnitude.
        /// </summary>
        public UnityAction<float, float> OnLanded;

        /// <summary>
        /// Quarter turn that converts a surface normal into the path tangent, or a velocity into a
        /// perpendicular ray direction.
        /// </summary>
        private const float PathDirectionRotation = 90;

        [SerializeField]
        private float groundDistance;
        [SerializeField]
        private Collider2D playerCollider;
        [Header("Settings")]
        [SerializeField]
        private float checkPathDistance = 3f;

        private Rigidbody2D rigidBody;
        /// <summary>
        /// Written in FixedUpdate before the physics step, so inside OnCollisionEnter2D it still
        /// holds the velocity from before the collision response.
        /// </summary>
        private Vector2 prevVelocity;

        private List<Collider2D> pathColliders;
        /// <summary>
        /// Makes OnLanded fire once per airborne spell; only OnTriggerExit2D with no path colliders
        /// left sets it back to false.
        /// </summary>
        private bool landed;

        public bool IsNearGround => pathColliders.Count > 0;

        private int LayerMask
        {
            get
            {
                // Inside a loop the rays hit the path and the layer before it; elsewhere they hit
                // the path and the layer behind it.
                if (gameObject.layer == LayersManager.WithinLoop)
                {
                    return 1 << LayersManager.Path | 1 << LayersManager.PathBefore;
                }
                return 1 << LayersManager.Path | 1 << LayersManager.PathBehind;
            }
        }

        private void Awake()
        {
            pathColliders = new List<Collider2D>(2);
            rigidBody = GetComponent<Rigidbody2D>();
        }

        public void ResetForContinue()
        {
            prevVelocity = Vector3.zero;
        }

        private void FixedUpdate()
        {
            prevVelocity = rigidBody.velocity;
        }

        private void Update()
        {
            // Pruning keeps IsNearGround current but neither fires OnJumped nor clears landed;
            // only OnTriggerExit2D does that.
            CleanUpPathColliders();
        }

        private void CleanUpPathColliders()
        {
            // Walks backwards so RemoveAt never shifts an unvisited entry into the current index.
            for (var i = pathColliders.Count - 1; i >= 0; --i)
            {
                var collider = pathColliders[i];
                if (playerCollider.IsTouching(collider) == false)
                {
                    Debug.Log($"Removing invalid collider: {i} / {pathColliders.Count}");
                    pathColliders.RemoveAt(i);
                }
            }
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.CompareTag(TagsManager.Path) && landed == false && other.contacts.Length > 0)
            {
                landed = true;

                var normal = other.contacts[0].normal;
                var direction = normal.GetRotated(-PathDirectionRotation);
                var impactAngle = Vector2.Angle(direction, prevVelocity);
                OnLanded?.Invoke(impactAngle, prevVelocity.magnitude);
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag(TagsManager.Path))
            {
                // Skipping duplicates means one exit is enough to drop a collider.
                if (pathColliders.Contains(other) == false)
                {
                    pathColliders.Add(other);
                }
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (other.gameObject.CompareTag(TagsManager.Path))
            {
                if (pathColliders.Contains(other))
                {
                    pathColliders.Remove(other);
                }

                // Runs on every path exit, even when the collider was already pruned, so the last
                // exit still reports the jump.
                if (IsNearGround == false)
                {
                    landed = false;
                    OnJumped?.Invoke();
                }
            }
        }

        public Vector2 GetPathDirection()
        {
            return GetPathDirection(GetPlayerDownVector());
        }

        private Vector2 GetPathDirection(Vector2 checkDirection)
        {
            var normal = GetPathNormal(checkDirection);
            return normal.GetRotated(-PathDirectionRotation);
        }

        private Vector2 GetPathNormal(Vector2 checkDirection)
        {
            // With nothing on the path layers within groundDistance the normal is zero, which
            // makes the returned direction zero as well.
            var rayHit = Physics2D.Raycast(transform.position, checkDirection, groundDistance, LayerMask);

            if (rayHit.collider != null)
            {
                return rayHit.normal;
            }

            return Vector2.zero;
        }

        /// <summary>
        /// True when the nearer of the two sideways hits lies above the body's centre; false when
        /// neither ray reaches a path within checkPathDistance.
        /// </summary>
        public bool IsUpSideDown()
        {
            var rayHit = GetCloserHit();
            if (rayHit.collider == null)
            {
                return false;
            }

            if (rayHit.point.y > rigidBody.position.y)
            {
                rayHit = GetCloserHit();
            }
            return rayHit.point.y > rigidBody.position.y;
        }

        private RaycastHit2D GetCloserHit()
        {
            // One ray is cast on each side, perpendicular to the current velocity, so the result
            // does not depend on the body's own rotation.
            var checkDirection = rigidBody.velocity.GetRotated(-PathDirectionRotation).normalized;
            var hit1 = Physics2D.Raycast(transform.position, checkDirection, checkPathDistance, LayerMask);

            var checkDirection2 = rigidBody.velocity.GetRotated(PathDirectionRotation).normalized;
            var hit2 = Physics2D.Raycast(transform.position, checkDirection2, checkPathDistance, LayerMask);


            if (hit2.collider == null)
            {
                return hit1;
            }

            if (hit1.collider == null)
            {
                return hit2;
            }

            // With both hits the shorter distance wins; with neither, hit1 is returned with a null
            // collider.
            return hit2.distance < hit1.distance ? hit2 : hit1;
        }

        private Vector2 GetPlayerDownVector()
        {
            // Below Epsilon speed there is no direction to rotate, so world down is used.
            if (rigidBody.velocity.magnitude > Mathf.Epsilon)
            {
                // Moving left flips the quarter turn so the ray still points to the ground side of
                // the motion.
                var rotationAngle = IsGoingBackwards() ? PathDirectionRotation : -PathDirectionRotation;
                return rigidBody.velocity.GetRotated(rotationAngle).normalized;
            }
            return Vector2.down;
        }

        public bool IsGoingBackwards()
        {
            // Leftward motion counts as backwards only while the path is not above the body; each
            // call casts two rays.
            return rigidBody.velocity.x < -Mathf.Epsilon && IsUpSideDown() == false;
        }
    }
}
