/*
 * Backdrop image that sits under the top window. WindowModel calls Refresh after every stack
 * change. Refresh moves the image in sibling order, fades its alpha to the top window's fade mode
 * and sets whether it catches clicks. When the top window allows it, a click on the backdrop
 * raises OnClick. The image stays disabled until the first window appears.
 */
using CalsaLio.Utils.Extensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CalsaLio.Windows
{
    [RequireComponent(typeof(Image))]
    public class WindowFade : MonoBehaviour , IPointerClickHandler
    {    
        public event UnityAction OnClick;
        
        [SerializeField]
        private float fadeDuration = 0.15f;

        [SerializeField, Range(0, 1)]
        private float fadeAmount = 0.5f;
        
        private bool hideOnClick;

        private Image image;
        private Image Image
        {
            get
            {
                if (image != null) return image;
                return image = GetComponent<Image>();
            }
        }

        private void Awake()
        {
            Image.enabled = false;
        }
        
        public void Refresh(int windowsCount, Window topWindow)
        {
            // If the backdrop shares the windows' parent and they are its only other children,
            // three windows give index 2. That places the backdrop between the second window and
            // the top one.
            transform.SetSiblingIndex(Mathf.Max(windowsCount - 1, 0));

            // The running fade is killed without completing, so an earlier fade-out's OnComplete
            // cannot disable the image after it has been shown again.
            if (DOTween.IsTweening(Image)) Image.DOKill();
            
            if (windowsCount > 0)
            {
                Image.enabled = true;
                Image.DOFade(GetFadeAlpha(topWindow.fadeMode), fadeDuration).SetUpdate(true);
                // A raycast-target backdrop blocks clicks to the content behind it and also
                // receives OnPointerClick.
                Image.raycastTarget = topWindow.blockInput;

                hideOnClick = topWindow.hideOnFadeClick;
            }
            else
            {
                // The image is disabled only after the fade to zero finishes, so the backdrop
                // fades out visibly.
                Image.DOFade(0, fadeDuration).SetUpdate(true).OnComplete(() => Image.enabled = false);
                Image.raycastTarget = false;
            }
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            // hideOnClick keeps the value from the last non-empty refresh. With no windows,
            // raycastTarget is off, so no clicks arrive.
            if (hideOnClick)
                OnClick.Dispatch();
        }
        
        private float GetFadeAlpha(WindowFadeMode fadeMode)
        {
            switch (fadeMode)
            {
                case WindowFadeMode.None: 
                    return 0;
                case WindowFadeMode.Fade: 
                    return fadeAmount;
                case WindowFadeMode.Full: 
                    return 1;
            }

            // An unlisted mode falls back to a fully transparent backdrop.
            return 0;
		}
    }
}
