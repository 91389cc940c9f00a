/*
 * Shows or hides a button by setting the Button's interactable flag and the Animator's shown bool
 * to the same value, so the button can't be pressed while it is hidden. Awake caches both
 * components, which RequireComponent guarantees are present.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Animator))]
    public class SkipLevelButton : MonoBehaviour
    {
        private Button   button;
        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            button   = GetComponent<Button>();
        }

        public void Show()
        {
            button.interactable = true;
            animator.SetBool("shown", true);
        }

        public void Hide()
        {
            button.interactable = false;
            animator.SetBool("shown", false);
        }
    }
}
