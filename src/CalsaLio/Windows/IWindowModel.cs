/*
 * Contract for window management: a parent Transform, lookup of the top window, optionally delayed
 * showing, and hiding by instance, by type or the top one.
 */
using UnityEngine;

namespace CalsaLio.Windows
{
    public interface IWindowModel
    {
        Transform WindowsParent { get; }
        void Init();
        Window GetTop();
        void Show(Window window, float delay = 0);
        void HideTopWindow();
        void Hide(Window window, bool destroy = true);
        void Hide<T>() where T : Window;
        void Hide();
    }
}
