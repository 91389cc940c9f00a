/*
 * The same lazy item on an asset: Item calls Init while item is null, and the protected field is
 * not serialized by Unity.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Common.Wrappers
{
    public abstract class ScriptableObjectWrapper<T> : ScriptableObject
    {
        protected T item;

        public T Item
        {
            get
            {
                if (item == null)
                {
                    Init();
                }
                return item;
            }
        }

        protected abstract void Init();
    }
}
