/*
 * Turns a pointer press into a stream of movement forces. OnPointerDown starts one coroutine that
 * calls ApplyForce every frame while any touch is on screen. When no touch remains, it clears its
 * handle and fires OnInputFinished. A new press while the coroutine runs is ignored.
 */
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace H.Games.DuneRacer.Inputs
{
    public class InputController : MonoBehaviour, IPointerDownHandler
    {
        public UnityAction OnInputStarted;
        public UnityAction OnInputFinished;

        [SerializeField] private PlayerMovementController movementController;

        private Coroutine inputCoroutine;

        #region Input

        public void OnPointerDown(PointerEventData eventData)
        {
            StartProcessingInput();
        }

        private void StartProcessingInput()
        {
            if (inputCoroutine == null)
            {
                inputCoroutine = StartCoroutine(ProcessInput());
                // StartCoroutine runs up to the first yield right away, so the first ApplyForce
                // happens before OnInputStarted listeners are called.
                OnInputStarted?.Invoke();
            }
        }

        private System.Collections.IEnumerator ProcessInput()
        {
            while (IsInputOn())
            {
                movementController.ApplyForce();
                yield return null;
            }

            inputCoroutine = null;
            OnInputFinished?.Invoke();
        }

        public static bool IsInputOn()
        {
            // Counts touches only; SoundController also uses this static check for its
            // WhenAccelerating engine mode.
            return Input.touches.Length > 0;
        }

        #endregion
    }
}
