/*
 * Caches every config asset found in Resources, keyed by its concrete type. It loads lazily on the
 * first request and reloads on reset.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Config
{
    [UsedImplicitly]
    public class ConfigService : IConfigService
    {
        #region Fields

        private readonly Dictionary<Type, AbstractConfig> configs = new Dictionary<Type, AbstractConfig>();

        #endregion


        #region Public methods

        public T GetConfig<T>() where T : AbstractConfig
        {
            if (configs.Count == 0)
            {
                // If no config assets exist, the cache stays empty and each call loads again.
                LoadConfigs();
            }

            // Lookup is by exact type, so asking for a base class returns null even when a derived
            // asset exists.
            return configs.TryGetValue(typeof(T), out AbstractConfig config) ? (T)config : null;
        }

        public void ResetConfigs()
        {
            configs.Clear();
            LoadConfigs();

            foreach (AbstractConfig config in configs.Values)
            {
                config.NotifyChanged();
            }
        }

        #endregion


        #region Private methods

        private void LoadConfigs()
        {
            foreach (AbstractConfig config in Resources.LoadAll<AbstractConfig>(string.Empty))
            {
                configs[config.GetType()] = config;
            }
        }

        #endregion
    }
}
