/*
 * Keeps the stack of open windows in show order; the last entry is the top. Init must run before
 * anything else: it finds the canvas and backdrop in the scene, makes a backdrop click close the
 * top window and clears the stack. Show activates a window and pushes it, optionally after a
 * real-time delay. Hide removes a window, plays its hide animation and then destroys or disables
 * it once that animation's length has passed. Every change to the stack refreshes the backdrop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Utils;
using UnityEngine;

namespace CalsaLio.Windows
{
    public class WindowModel : IWindowModel
    {
        private WindowCanvas windowCanvas;
        private WindowFade windowFade;

        private readonly List<Window> windows = new List<Window>();

        Transform IWindowModel.WindowsParent => windowCanvas.WindowParent;

        public void Init()
        {
            Debug.Log("[Window] Initializing...");
            windowCanvas = Object.FindObjectOfType<WindowCanvas>();
            windowFade = Object.FindObjectOfType<WindowFade>();

            // A click on the backdrop, when the top window allows it, closes that top window.
            windowFade.OnClick += HideTopWindow;
            
            // On an empty stack this only refreshes the backdrop, which hides it.
            Hide();
        }

        public Window GetTop()
        {
            if (windows.Count > 0)
                return windows[windows.Count - 1];
            return null;
        }

        public void Show(Window window, float delay = 0)
        {
            // The window is deactivated at once so it stays hidden during the delay. Until the
            // delay ends it is not in the stack, and Hide ignores it.
            window.gameObject.SetActive(false);
            if (delay > 0)
                CoroutineManager.StartCoroutine(ShowDelayed(window, delay));
            else
                ShowNow(window);
        }
        
        private IEnumerator ShowDelayed(Window window, float delay)
        {
            // Real-time waiting keeps delays working while Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(delay);
            ShowNow(window);
        }
        
        private void ShowNow(Window window)
        {
            // The window may have been destroyed during the delay; Unity's null check catches
            // that.
            if (window == null) return;
            window.gameObject.SetActive(true);
            var canvasGroup = window.CanvasGroup;
            if (canvasGroup != null)
            {
                canvasGroup.interactable = true;
                canvasGroup.blocksRaycasts = true;
            }
            windows.Add(window);
            // The window is reparented with its local layout kept, in case it was created under
            // another parent.
            window.transform.SetParent(windowCanvas.WindowParent, false);
            window.AnimateShow();
            RefreshFade();
        }

        public void HideTopWindow()
        {
            var top = GetTop();
            if (top != null)
            {
                Hide(top);
            }
        }

        public void Hide(Window window, bool destroy = true)
        {
            // Remove returns false for a window that is not in the stack, such as one already
            // hidden, so a second Hide does nothing.
            var wasInStack = windows.Remove(window);

            if (wasInStack)
            {
                // AnimateHide runs while the argument is evaluated, so the animation starts now
                // and its length becomes the wait before destroying.
                if (destroy)
                    CoroutineManager.StartCoroutine(DestroyDelayed(window.gameObject, window.AnimateHide()));
                else
                    CoroutineManager.StartCoroutine(DisableDelayed(window.gameObject, window.AnimateHide()));

                RefreshFade();
            }
        }

        private IEnumerator DestroyDelayed(GameObject window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            Object.Destroy(window);
        }

        public void Hide<T>() where T : Window
        {
            // The matches are copied first because Hide removes entries from the list being
            // searched.
            var windowsToClose = windows.OfType<T>().ToList();
            foreach (var window in windowsToClose)
                Hide(window);
        }

        /// <summary>
        /// Every window is destroyed after its own hide animation, whatever its usual destroy
        /// choice. Clearing happens after the loop, so the list is not changed during iteration.
        /// </summary>
        public void Hide()
        {
            foreach (var window in windows)
                CoroutineManager.StartCoroutine(DestroyDelayed(window.gameObject, window.AnimateHide()));
            windows.Clear();
            RefreshFade();
        }

        private void RefreshFade()
        {
            // GetTop is null when the stack is empty; WindowFade uses only the count in that case.
            windowFade.Refresh(windows.Count, GetTop());
        }

        private IEnumerator DisableDelayed(GameObject window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            var canvasGroup = window.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
        }
    }
}
