/*
 * Base class for single-instance components. Instance searches the scene for the T object on first
 * use and caches it. Because a destroyed object compares equal to null, it searches again after
 * that object is destroyed.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
    public abstract class ProtectTheCarSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
