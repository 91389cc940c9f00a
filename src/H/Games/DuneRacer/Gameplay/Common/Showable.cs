/*
 * Fires the animator's "Show" trigger on request; the animator controller defines what showing
 * looks like.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Common
{
    [RequireComponent(typeof(Animator))]
    public class Showable : MonoBehaviour
    {
        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void Start()
        {

        }

        public void Show()
        {
            animator.SetTrigger("Show");
        }
    }
}
