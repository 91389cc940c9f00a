/*
 * Keeps idle items in items and lent-out ones in spawned. SetFactory must be called before
 * FetchNext: it stores the create function and fills items up to startPoolSize, each new item
 * deactivated by Init. FetchNext reuses the last idle item or creates one when none is left,
 * activates it through SetUp and raises OnItemSpawned; Return deactivates it through CleanUp, puts
 * it back and raises OnItemReturned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Common.Factories
{
    public abstract class BaseItemPool<T> : IItemPool<T> where T : Component
    {
        public UnityAction<T> OnItemSpawned;
        public UnityAction<T> OnItemReturned;

        protected readonly List<T> items = new List<T>();
        protected readonly List<T> spawned = new List<T>();

        private readonly int startPoolSize;
        private Func<T> create;

        protected BaseItemPool(int startPoolSize)
        {
            this.startPoolSize = startPoolSize;
        }

        public void SetFactory(Func<T> create)
        {
            this.create = create;
            while (items.Count < startPoolSize)
            {
                items.Add(Create());
            }
        }

        private T Create()
        {
            T item = create();
            Init(item);
            return item;
        }

        public T FetchNext()
        {
            T item;
            if (items.Count > 0)
            {
                // Taking the last element avoids shifting the list, so idle items are reused last
                // in, first out.
                item = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);
            }
            else
            {
                item = Create();
            }

            spawned.Add(item);
            SetUp(item);
            OnItemSpawned?.Invoke(item);
            return item;
        }

        public void Return(T item)
        {
            // An item not in spawned is still added to items, and returning one item twice stores
            // it twice.
            spawned.Remove(item);
            CleanUp(item);
            items.Add(item);
            OnItemReturned?.Invoke(item);
        }

        public void Return(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Return(item);
            }
        }

        protected virtual void Init(T item)
        {
            item.gameObject.SetActive(false);
        }

        protected virtual void SetUp(T item)
        {
            item.gameObject.SetActive(true);
        }

        protected virtual void CleanUp(T item)
        {
            item.gameObject.SetActive(false);
        }

        public virtual void OnDisable()
        {
            // Drops only the references; the items are neither destroyed nor deactivated here.
            items.Clear();
            spawned.Clear();
        }
    }
}
