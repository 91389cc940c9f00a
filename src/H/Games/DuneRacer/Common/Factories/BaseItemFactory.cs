/*
 * Gives its pool a create function on Awake that instantiates the prefab under this transform and
 * returns its T component; disabling this component clears the pool.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Common.Factories
{
    public abstract class BaseItemFactory<T> : MonoBehaviour where T : Component
    {
        [SerializeField] private GameObject prefab;

        protected abstract IItemPool<T> GetItemPool();

        private void Awake()
        {
            GetItemPool().SetFactory(Create);
        }

        private void OnDisable()
        {
            GetItemPool().OnDisable();
        }

        private T Create()
        {
            return Instantiate(prefab, transform).GetComponent<T>();
        }
    }
}
