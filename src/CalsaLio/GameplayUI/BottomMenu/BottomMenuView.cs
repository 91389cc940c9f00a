/*
 * Switches the bottom menu between five groups of objects. Show activates exactly the group that
 * matches the given state and deactivates the other four. All five groups must be assigned in the
 * inspector.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public enum BottomMenuState
    {
        Main,
        Gameplay,
        Pause,
        Continue,
        GameOver
    }

    public class BottomMenuView : View
    {
        [SerializeField] private GameObject mainGroup;
        [SerializeField] private GameObject gameplayGroup;
        [SerializeField] private GameObject pauseGroup;
        [SerializeField] private GameObject continueGroup;
        [SerializeField] private GameObject gameOverGroup;

        /// <summary>
        /// Each call sets all five groups, so the previous state needs no clearing. For example,
        /// Pause leaves only pauseGroup active.
        /// </summary>
        public void Show(BottomMenuState state)
        {
            mainGroup.SetActive(state == BottomMenuState.Main);
            gameplayGroup.SetActive(state == BottomMenuState.Gameplay);
            pauseGroup.SetActive(state == BottomMenuState.Pause);
            continueGroup.SetActive(state == BottomMenuState.Continue);
            gameOverGroup.SetActive(state == BottomMenuState.GameOver);
        }
    }
}
