
/*
 * A coroutine started in Start runs every updateInterval seconds and shifts this transform in
 * steps of twice widthRatio times width until the target lies within widthRatio times width
 * horizontally, keeping y and z.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Common
{
    public class HorizontalFollower : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float width;
        [SerializeField]
        private float widthRatio = 1.5f;
        [SerializeField]
        private float updateInterval = 0.25f;


        private void Start()
        {
            StartCoroutine(UpdatePositionCoroutine());
        }

        private IEnumerator UpdatePositionCoroutine()
        {
            while (true)
            {
                UpdatePosition();
                yield return new WaitForSeconds(updateInterval);
            }
        }

        private void UpdatePosition()
        {
            var needToUpdate = false;
            var targetX = transform.position.x;
            // The loops allow several steps after a long gap: with width 10 and ratio 1.5, a
            // target at 50 moves x from 0 to 30, then 60.
            while (target.position.x - targetX < -widthRatio * width)
            {
                targetX -= 2 * widthRatio * width;
                needToUpdate = true;
            }
            while (target.position.x - targetX > widthRatio * width)
            {
                targetX += 2 * widthRatio * width;
                needToUpdate = true;
            }
            if (needToUpdate)
            {
                UpdatePosition(new Vector3(targetX, transform.position.y, transform.position.z));
            }
        }

        /// <summary>
        /// Overriding this changes how the computed position is applied; the step calculation stays
        /// here.
        /// </summary>
        protected virtual void UpdatePosition(Vector3 position)
        {
            transform.position = position;
        }
    }
}
