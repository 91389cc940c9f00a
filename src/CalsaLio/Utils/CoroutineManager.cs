/*
 * Lets static code run coroutines on a hidden host. The host is made on first use as a GameObject
 * that survives scene loads, and every method forwards to it.
 */
using System.Collections;
using UnityEngine;

namespace CalsaLio.Utils
{
    public static class CoroutineManager
    {
        #region Fields

        private static CoroutineHost host;

        #endregion


        #region Properties

        private static CoroutineHost Host
        {
            get
            {
                // Also true after the host is destroyed, because Unity's == treats destroyed
                // objects as null. A new host is then created.
                if (host == null)
                {
                    GameObject hostObject = new GameObject(nameof(CoroutineManager));
                    Object.DontDestroyOnLoad(hostObject);
                    host = hostObject.AddComponent<CoroutineHost>();
                }

                return host;
            }
        }

        #endregion


        #region Public methods

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(routine);
        }

        public static void StopCoroutine(Coroutine routine)
        {
            Host.StopCoroutine(routine);
        }

        public static void StopAllCoroutines()
        {
            Host.StopAllCoroutines();
        }

        #endregion


        private class CoroutineHost : MonoBehaviour
        {
        }
    }
}
