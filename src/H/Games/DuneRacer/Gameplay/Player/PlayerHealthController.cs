/*
 * Holds health, set to maxHealth in Awake and again on continue. Kill zeroes it, and Damage
 * subtracts damage rounded to whole health steps. Both notify listeners of the new value, and
 * death is reported once health falls below one step.
 */
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Maths;

using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Player
{
    public class PlayerHealthController : MonoBehaviour, IContinueAware
    {
        public UnityAction<float> OnPlayerHealthUpdated;
        public UnityAction OnPlayerDied;

        [SerializeField]
        private float maxHealth;

        [SerializeField]
        private float healthStep;

        private float health;

        public float MaxHealth => maxHealth;
        public float Health => health;

        private void Awake()
        {
            Init();
        }

        public void ResetForContinue()
        {
            Init();
        }

        private void Init()
        {
            health = maxHealth;
        }

        public void Kill()
        {
            // Once health is gone, further calls change nothing and fire no events.
            if (health > Mathf.Epsilon)
            {
                health = 0;
                OnPlayerHealthUpdated?.Invoke(health);
                ProcessDeath();
            }
        }

        public void Damage(float damage)
        {
            if (health > Mathf.Epsilon)
            {
                damage = GetNormalizedDamage(damage);
                if (damage > Mathf.Epsilon)
                {
                    health -= damage;
                    OnPlayerHealthUpdated?.Invoke(health);
                    // With max 3 and step 1, a damage of 2 leaves 1 and survives; the next hit of
                    // 2 reaches -1 and reports death.
                    if (health < healthStep - Mathf.Epsilon)
                    {
                        ProcessDeath();
                    }
                }
            }
        }

        private float GetNormalizedDamage(float damage)
        {
            var normalizedDamage = 0f;
            // Adds steps while the total is below damage minus one step: with a step of 1, damage
            // 2.5 gives 2, and damage of one step or less gives 0, so Damage then does nothing.
            while (normalizedDamage < damage - healthStep) {
                normalizedDamage += healthStep;
            }
            return normalizedDamage;
        }

        private void ProcessDeath()
        {
            OnPlayerDied?.Invoke();
        }
    }
}
