/*
 * A pickup that raises OnCollected with itself and hides when a player-tagged trigger collider
 * enters it. Hide and Show drive the animator's "shown" flag and this component's enabled state.
 */
using DG.Tweening;

using H.Games.DuneRacer.Utilities;

using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Currencies
{
    [RequireComponent(typeof(Animator))]
    public class SoftCurrencyController : MonoBehaviour
    {
        public UnityAction<SoftCurrencyController> OnCollected;

        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void Start()
        {

        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Trigger callbacks still arrive on a disabled component, so the enabled check is what
            // stops a hidden pickup being collected twice.
            if (this.enabled && other.CompareTag(TagsManager.Player) && other.isTrigger)
            {
                OnCollected?.Invoke(this);
                Hide();
            }
        }

        public void Hide()
        {
            animator.SetBool("shown", false);
            this.enabled = false;
        }

        public void Show()
        {
            animator.SetBool("shown", true);
            this.enabled = true;
        }
    }
}
