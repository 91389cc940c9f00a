/*
 * Sends soft-currency items back to their pool once the player has passed them. It keeps its own
 * list in step with the pool: items are added on OnItemSpawned and removed on OnItemReturned. Each
 * frame it returns any listed item that lies more than deactivateCurrencyMargin behind the player
 * on x.
 */
using System.Collections.Generic;
using H.Games.DuneRacer.Gameplay.Currencies;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Currencies
{
    public class CurrencyGarbageCollector : MonoBehaviour
    {
        [SerializeField] private float                    deactivateCurrencyMargin;
        [SerializeField] private Transform                player;
        [SerializeField] private CurrencyPoolWrapper      currencyPoolWrapper;

        private List<SoftCurrencyController> items;

        private void Awake()
        {
            items = new List<SoftCurrencyController>();
        }

        private void OnEnable()
        {
            currencyPoolWrapper.Item.OnItemSpawned += ProcessSoftCurrencySpawned;
            currencyPoolWrapper.Item.OnItemReturned += ProcessSoftCurrencyReturned;
        }

        private void OnDisable()
        {
            if (currencyPoolWrapper != null)
            {
                currencyPoolWrapper.Item.OnItemSpawned -= ProcessSoftCurrencySpawned;
                currencyPoolWrapper.Item.OnItemReturned -= ProcessSoftCurrencyReturned;
            }
        }

        private void ProcessSoftCurrencySpawned(SoftCurrencyController item)
        {
            items.Add(item);
        }

        private void ProcessSoftCurrencyReturned(SoftCurrencyController item)
        {
            items.Remove(item);
        }

        private void Update()
        {
            // Runs from the end so the indexes still to visit stay valid if the return handler
            // removes an item from this list during the loop.
            for (var i = items.Count - 1; i >= 0; i--)
            {
                var item = items[i];
                // Example: margin 10 and player at x 50. An item at x 39 gives -11, which is below
                // -10, so it is returned. An item at x 41 gives -9 and stays.
                if (item.transform.position.x - player.position.x < -deactivateCurrencyMargin)
                {
                    currencyPoolWrapper.Item.Return(item);
                }
            }
        }
    }
}
