/*
 * Each LateUpdate moves this transform a fixed fraction of the way toward the target plus offset,
 * clamped per axis, and ignores gaps no larger than minFollowDistance.
 */
using H.Games.DuneRacer.Maths;

using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Common
{
    public class Follower : MonoBehaviour
    {
        [Header("Following")]
        [SerializeField]
        private Transform target;

        [SerializeField]
        private Vector3 offset;

        [SerializeField]
        private float minFollowDistance;

        [SerializeField, Range(0, 1.0f)]
        private float distanceRatio;

        [SerializeField]
        public FloatRange HorizontalConstraints = new FloatRange { Min = float.NegativeInfinity, Max = float.PositiveInfinity };

        [SerializeField]
        public FloatRange VerticalConstraints = new FloatRange { Min = float.NegativeInfinity, Max = float.PositiveInfinity };

        private void LateUpdate()
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            var targetPosition = CalculateTargetPosition();
            var diff = targetPosition - transform.position;

            if (diff.magnitude > minFollowDistance)
            {
                // The step uses no deltaTime, so it is per frame: with a ratio of 0.1 and a gap of
                // 10 the transform moves 1, then 0.9 next frame; 0 never moves and 1 snaps.
                transform.position += diff * distanceRatio;
            }
        }

        private Vector3 CalculateTargetPosition()
        {
            var position = target.position + offset;
            // The default infinite ranges leave both axes unclamped.
            position.x = HorizontalConstraints.Clamp(position.x);
            position.y = VerticalConstraints.Clamp(position.y);
            return position;
        }
    }
}
