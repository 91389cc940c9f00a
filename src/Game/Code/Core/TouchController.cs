/*
 * Receives UI pointer events as an EventSystems handler on its own object and relays down, up,
 * click, drag and drop as parameterless actions, so listeners get no PointerEventData. While
 * blocked every event is dropped; GameplayCore sets the block on pause, stop and continue. None of
 * the actions has a default delegate, so each is invoked only when something is attached.
 */
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Game.Code.Core
{
    public class TouchController : ProtectTheCarSingleton<TouchController>, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler, IDropHandler
    {
        private float startTime;
        private bool isBlocked;

        public UnityAction OnTouchDown;
        public UnityAction OnTouchDrag;
        public UnityAction OnTap;
        public UnityAction OnTouchDrop;
        public UnityAction OnTouchUp;


        private void Awake()
        {
            // Only one finger is tracked, and touches also register as mouse input.
            Input.multiTouchEnabled = false;
            Input.simulateMouseWithTouches = true;
        }

        public void BlockInput()
        {
            isBlocked = true;
        }

        public void UnblockInput()
        {
            isBlocked = false;
        }

        /// <summary>
        /// True blocks input and false unblocks it, so a pause flag can be passed straight through.
        /// </summary>
        public void ToggleBlock(bool isPaused)
        {
            isBlocked = isPaused;
        }

        /// <summary>
        /// Every handler checks the block before looking for a listener, so a blocked event is
        /// lost, not queued.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (isBlocked)
            {
                return;
            }

            if (OnTouchDown != null)
            {
                OnTouchDown();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (isBlocked)
            {
                return;
            }

            if (OnTouchUp != null)
            {
                OnTouchUp();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isBlocked)
            {
                return;
            }

            if (OnTap != null)
            {
                OnTap();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (isBlocked)
            {
                return;
            }

            if (OnTouchDrag != null)
            {
                OnTouchDrag();
            }
        }
        public void OnDrop(PointerEventData eventData)
        {
            if (isBlocked)
            {
                return;
            }

            if (OnTouchDrop != null)
            {
                OnTouchDrop();
            }
        }
    }
}
