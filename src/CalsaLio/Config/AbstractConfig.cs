/*
 * Base for config assets. NotifyChanged raises OnChanged with the config itself, which
 * ConfigService does after a reload.
 */
using CalsaLio.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Config
{
    public abstract class AbstractConfig : ScriptableObject
    {
        public event UnityAction<AbstractConfig> OnChanged;

        public void NotifyChanged()
        {
            OnChanged.Dispatch(this);
        }
    }
}
