/*
 * Builds a row of progress dots for a quest streak under this transform and moves a pointer to a
 * chosen dot. Init spawns completed dots and then pending dots, left to right and centred on zero,
 * and every spawned dot is appended to one list. LighUpDot places an effect dot over an existing
 * one, the pointer moves instantly or by a tween, and ClearDots destroys every dot so Init can run
 * again.
 */
using System.Collections.Generic;
using DG.Tweening;
using CalsaLio.Audio;
using UnityEngine;

namespace ChooChoo
{
    public class ProgressWindowDots : MonoBehaviour
    {
        [SerializeField]
        private GameObject dotCompletePrefab;

        [SerializeField]
        private GameObject dotCompleteWithEffectPrefab;

        [SerializeField]
        private GameObject dotNotCompletePrefab;

        [SerializeField]
        private RectTransform pointerCurrentQuest;

        /// <summary>
        /// Holds every spawned dot in spawn order, including effect dots added by LighUpDot, so
        /// indices past the streak length refer to those effect copies.
        /// </summary>
        private readonly List<RectTransform> dots = new List<RectTransform>();

        [SerializeField]
        private int distanceBetweenDots = 75;

        public void Init(int questsInStreak, int questsCompleted)
        {
            Vector2 positionDot = new Vector2();
            // The row is centred by starting half the dots to the left: with distance 75 and 3
            // dots, x starts at -75 and the dots sit at -75, 0 and 75.
            positionDot.x = -distanceBetweenDots * (questsInStreak / 2);
            //even
            if (questsInStreak % 2 == 0)
            {
                // For an even count, the start shifts half a gap right; 75 / 2 is integer
                // division, so with 4 dots the start is -150 + 37 = -113 and the dots sit at -113,
                // -38, 37 and 112.
                positionDot.x += distanceBetweenDots / 2;
            }

            //active dots
            for (int i = 0; i < questsCompleted; i++)
            {
                SpawnDot(dotCompletePrefab, positionDot);
                positionDot.x += distanceBetweenDots;
            }

            //inactive dots
            for (int i = 0; i < questsInStreak - questsCompleted; i++)
            {
                SpawnDot(dotNotCompletePrefab, positionDot);
                positionDot.x += distanceBetweenDots;
            }

            MovePointerToDot(questsCompleted);
        }

        public void LighUpDot(int dotIndex)
        {
            if (dots.Count <= dotIndex)
            {
                Debug.Log("Tried to light up a dot with index out of bounds: " + dotIndex);
                return;
            }
            // The effect dot is spawned on top of the existing dot rather than replacing it, and
            // it also lengthens the dots list.
            SpawnDot(dotCompleteWithEffectPrefab, dots[dotIndex].anchoredPosition);
        }

        public void MovePointerToDot(int dotIndex)
        {
            if (dots.Count <= dotIndex)
            {
                Debug.Log("Tried to move dot pointer to dot with index out of bounds: " + dotIndex);
                return;
            }
            // Only x comes from the dot; the pointer keeps its own y, so it slides along the row.
            Vector3 position = dots[dotIndex].anchoredPosition;
            position.y = pointerCurrentQuest.anchoredPosition.y;
            pointerCurrentQuest.anchoredPosition = position;
        }

        public void MovePointerToDotSmooth(int dotIndex)
        {
            if (dots.Count <= dotIndex)
            {
                Debug.Log("Tried to move dot pointer to dot with index out of bounds: " + dotIndex);
                return;
            }
            Vector3 position = dots[dotIndex].anchoredPosition;
            position.y = pointerCurrentQuest.anchoredPosition.y;
            pointerCurrentQuest.DOAnchorPos(position, 1f).SetEase(Ease.OutQuad);
        }

        public void ClearDots()
        {
            // Iterating backwards keeps RemoveAt from shifting entries that have not been visited
            // yet.
            for (int i = dots.Count - 1; i >= 0; i--)
            {
                Destroy(dots[i].gameObject);
                dots.RemoveAt(i);
            }
        }

        private void SpawnDot(GameObject prefab, Vector2 position)
        {
            RectTransform dot = Instantiate(prefab, transform).GetComponent<RectTransform>();
            dot.anchoredPosition = position;
            dots.Add(dot);
        }
    }
}
