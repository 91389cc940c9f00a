/*
 * Null-safe invocation: a null action does nothing instead of throwing.
 */
using UnityEngine.Events;

namespace CalsaLio.Utils.Extensions
{
    public static class UnityActionExtensions
    {
        public static void Dispatch(this UnityAction action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void Dispatch<T>(this UnityAction<T> action, T value)
        {
            if (action != null)
            {
                action(value);
            }
        }
    }
}
