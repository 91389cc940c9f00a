

/*
 * Scrolls this transform horizontally at moveFactor times the target body's x velocity and wraps
 * it by twice widthRatio times width once the target drifts past widthRatio times width on either
 * side.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Common
{
    public class HorizontalBodyFollower : MonoBehaviour
    {
        [SerializeField]
        private float moveFactor;

        [SerializeField]
        private float width;

        [SerializeField]
        private Rigidbody2D target;

        [SerializeField]
        private float widthRatio = 1.5f;

        private void LateUpdate()
        {
            transform.position += Vector3.right * target.velocity.x * moveFactor * Time.deltaTime;

            // With width 10 and ratio 1.5, a target 16 ahead makes a 30 jump; at most one jump
            // happens per frame.
            if (target.position.x - transform.position.x > widthRatio * width)
            {
                transform.position += Vector3.right * width * widthRatio * 2;
            }
            else if (target.position.x - transform.position.x < -widthRatio * width)
            {
                transform.position -= Vector3.right * width * widthRatio * 2;
            }
        }
    }
}
