/*
 * Asset listing window prefabs. WindowFactory caches these before the Resources ones and skips
 * null entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Windows
{
    [CreateAssetMenu(fileName = "WindowsList", menuName = "CalsaLio/UI/WindowsList", order = 1)]
    public class WindowsList : ScriptableObject
    {
        public List<Window> windows;
    }
}
