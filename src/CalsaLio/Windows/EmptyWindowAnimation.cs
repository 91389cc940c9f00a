/*
 * No-op animation that returns zero durations, so the window appears and disappears at once.
 */
using UnityEngine;

namespace CalsaLio.Windows
{
    public class EmptyWindowAnimation : IWindowAnimation
    {
        public float Show()
        {
            return 0;
        }

        public float Hide()
        {
            return 0;
        }
    }
}
