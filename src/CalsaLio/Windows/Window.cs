/*
 * Base component for every window. On its first show or hide it builds its animation once. Each
 * show or hide then plays that animation, calls the subclass hook, raises the matching event and
 * returns the animation length, which WindowModel uses to time destruction. The public fields are
 * read by WindowFade whenever this window is on top.
 */
using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Windows
{
    [RequireComponent(typeof(CanvasGroup))]
    public class Window : View
    {
        public event UnityAction OnWindowShow;
        public event UnityAction OnWindowStart;
        public event UnityAction OnWindowHide;

        /// <summary>
        /// When this window is on top, this value becomes the backdrop's raycastTarget, which
        /// decides whether clicks reach whatever lies behind.
        /// </summary>
        public bool blockInput = true;
        public WindowFadeMode fadeMode = WindowFadeMode.Fade;
        public bool hideOnFadeClick;

        private IWindowAnimation animation;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// Guards GetAnimation so it runs only once per window instance.
        /// </summary>
        private bool initialized;

        public CanvasGroup CanvasGroup
        {
            get
            {
                if (canvasGroup != null) return canvasGroup;
                return canvasGroup = GetComponent<CanvasGroup>();
            }
        }

        protected override void Start()
        {
            base.Start();
            // Raised on Unity's Start, which comes after the window first becomes active.
            OnWindowStart.Dispatch();
        }

        internal float AnimateShow()
        {
            TryInitialize();
            // The animation starts before OnShow and the event, so handlers run with the tween
            // already playing.
            var delay = animation.Show();
            OnShow();
            OnWindowShow.Dispatch();
            return delay;
        }

        internal float AnimateHide()
        {
            TryInitialize();
            var delay = animation.Hide();
            OnHide();
            OnWindowHide.Dispatch();
            return delay;
        }

        /// <summary>
        /// Subclasses override this to choose another transition, such as EmptyWindowAnimation. It
        /// is called at most once.
        /// </summary>
        protected virtual IWindowAnimation GetAnimation()
        {
            return new DefaultWindowAnimation(GetComponent<RectTransform>(), CanvasGroup);
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        private void TryInitialize()
        {
            if (initialized) return;
            animation = GetAnimation();
            initialized = true;
        }
    }
}
