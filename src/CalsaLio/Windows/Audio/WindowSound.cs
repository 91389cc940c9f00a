/*
 * Exposes the Window component on the same object to its sound mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CalsaLio.Windows.Audio
{
    [RequireComponent(typeof(Window))]
    public class WindowSound : View
    {
        public Window Window => GetComponent<Window>();
    }
}
