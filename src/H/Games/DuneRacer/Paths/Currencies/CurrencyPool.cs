/*
 * Pool of soft-currency pickups that also credits each pickup when it is collected. Init attaches
 * the collected handler to an item. That handler adds one soft currency through HApi.Economy,
 * returns the item, and then raises OnSoftCurrencyCollected. SetUp shows an item and CleanUp hides
 * it. OnDisable removes the handler from idle and spawned items before the base teardown.
 */
using CalsaLio.API;
using H.Games.DuneRacer.Common.Factories;
using H.Games.DuneRacer.Gameplay.Currencies;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Paths.Currencies
{
    public class CurrencyPool : BaseItemPool<SoftCurrencyController>
    {
        public UnityAction<SoftCurrencyController> OnSoftCurrencyCollected;

        public CurrencyPool(int startPoolSize) : base(startPoolSize) {}

        protected override void Init(SoftCurrencyController item)
        {
            base.Init(item);
            item.OnCollected += ProcessSoftCurrencyCollected;
        }

        protected override void SetUp(SoftCurrencyController item)
        {
            base.SetUp(item);
            item.Show();
        }

        protected override void CleanUp(SoftCurrencyController item)
        {
            base.CleanUp(item);
            item.Hide();
        }

        public override void OnDisable()
        {
            // Items can sit in either collection, so both are unsubscribed. The null checks skip
            // objects that Unity has already destroyed.
            foreach (var item in items)
            {
                if (item != null)
                {
                    item.OnCollected -= ProcessSoftCurrencyCollected;
                }
            }

            foreach (var item in spawned)
            {
                if (item != null)
                {
                    item.OnCollected -= ProcessSoftCurrencyCollected;
                }
            }

            base.OnDisable();
        }

        private void ProcessSoftCurrencyCollected(SoftCurrencyController item)
        {
	    // The credit is always exactly one unit per pickup, whatever the item.
	    HApi.Economy.AddSoftCurrency(1);
            Return(item);
            if (OnSoftCurrencyCollected != null)
            {
                OnSoftCurrencyCollected(item);
            }
        }

        /// <summary>
        /// Hides spawned items left of the given x but keeps them in the spawned set. Example: with
        /// position.x 100, an item at 99.5 is hidden and one at 100 stays visible.
        /// </summary>
        public void ResetToPosition(Vector3 position)
        {
            foreach (var currency in spawned)
            {
                if (currency.transform.position.x < position.x)
                {
                    currency.Hide();
                }
            }
        }

        /// <summary>
        /// Hides every spawned item without returning any of them to the pool.
        /// </summary>
        public void Reset()
        {
            foreach (var currency in spawned)
            {
                currency.Hide();
            }
        }
    }
}
