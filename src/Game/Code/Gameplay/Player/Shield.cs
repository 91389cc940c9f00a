/*
 * Controls a shield's animator. Hide triggers the hide animation, and Despawn raises the
 * shield-deactivated event before disabling the object.
 */
using Game.Code.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace Game.Code.Gameplay.Player
{
    public class Shield : MonoBehaviour
    {
        private const string HIT = "hit";
        private const string HIDE = "hide";

        private Animator anim;

        private void Awake()
        {
            anim = GetComponent<Animator>();
        }

        [UsedImplicitly]
        private void Despawn()
        {
            GameplayCore.Instance.OnPowerupDeactivated(PowerUps.PowerupType.Shield);
            gameObject.SetActive(false);
        }

        public void Hide()
        {
            anim.SetTrigger(HIDE);
        }
    }
}
