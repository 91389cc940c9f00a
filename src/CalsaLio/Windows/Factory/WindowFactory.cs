/*
 * Creates window instances from prefabs keyed by their exact runtime type. Awake caches the
 * serialized list first and then every Window under Resources. CreateWindow instantiates the
 * cached prefab under the model's windows parent, injects the constructor and runs it on the new
 * window. It then wraps the result with the model so Show can push it onto the window stack.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CalsaLio.Windows.Factory
{
    public class WindowFactory : View
    {
        /// <summary>
        /// Keys come from GetType, so a request for a base type does not find a prefab of a derived
        /// type.
        /// </summary>
        private readonly Dictionary<Type, Window> prefabTypeMap = new Dictionary<Type, Window>();

        [Inject]
        private IWindowModel windowModel;
        [Inject]
        private IInjectionBinder injectionBinder;

        [SerializeField]
        private WindowsList windowsList;

        protected override void Awake()
        {
            // The list is cached before Resources. When a type appears in both, the list entry is
            // kept and the Resources copy logs the duplicate error.
            CachePrefabs(windowsList.windows);
            CachePrefabs(Resources.LoadAll<Window>(string.Empty));
            base.Awake();
        }

        private void CachePrefabs(IEnumerable<Window> prefabs)
        {
            foreach (var prefab in prefabs)
            {
                if (prefab == null) continue;
                var prefabType = prefab.GetType();
                if (prefabTypeMap.ContainsKey(prefabType))
                {
                    Debug.LogErrorFormat("[Windows] Window prefab of type: '{0}' already cached. Check for duplicates.",
                        prefabType);
                }
                else
                {
                    prefabTypeMap.Add(prefabType, prefab);
                }
            }
        }

        public WindowFactoryData<T> CreateWindow<T>() where T : Window
        {
            return CreateWindow<T, NullWindowConstructor<T>>();
        }

        public WindowFactoryData<T> CreateWindow<T, U>()
            where T : Window
            where U : IWindowConstructor<T>, new()
        {
            return CreateWindow<T, U>(new U());
        }

        public WindowFactoryData<T> CreateWindow<T, U>(U constructor)
            where T : Window
            where U : IWindowConstructor<T>
        {
            var type = typeof(T);
            var prefab = prefabTypeMap.ContainsKey(type) ? (T) prefabTypeMap[type] : null;
            
            // Passing false keeps the prefab's local layout under the new parent instead of
            // keeping its world position.
            var window = prefab != null ? Instantiate(prefab, windowModel.WindowsParent, false) : null;

            if (window != null)
            {
                // Injection happens before Construct, so the constructor can use injected
                // dependencies while it sets up the window.
                injectionBinder.injector.Inject(constructor, false);
                constructor.Construct(window);
            }
            else
            {
                Debug.LogErrorFormat("[Windows] Window prefab of type: '{0}' not found.", type);
            }

            // A result is returned even when the prefab is missing. Its Instance is then null and
            // its Show does nothing.
            return new WindowFactoryData<T>(window, windowModel);
        }
    }

    /// <summary>
    /// Pairs a created window with the model so the caller can read the typed instance and then
    /// show it.
    /// </summary>
    public class WindowFactoryData<T> where T : Window
    {
        private readonly Window window;
        private readonly IWindowModel windowModel;

        public WindowFactoryData(Window window, IWindowModel windowModel)
        {
            this.window = window;
            this.windowModel = windowModel;
        }

        public T Instance => (T) window;

        /// <summary>
        /// The delay is in seconds; a value above zero makes the model wait in real time before
        /// showing.
        /// </summary>
        public void Show(float delay = 0)
        {
            if (window != null)
                windowModel.Show(window, delay);
        }
    }
}
