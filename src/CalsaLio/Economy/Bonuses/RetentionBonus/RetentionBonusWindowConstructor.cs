/*
 * Fills a RetentionBonusWindow with the icon given at construction. When no icon was given, for
 * example through the parameterless constructor, it asks the injected window model to hide the
 * window instead.
 */
using CalsaLio.Windows;
using CalsaLio.Windows.Factory;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusWindowConstructor : IWindowConstructor<RetentionBonusWindow>
    {
        [Inject]
        private IWindowModel windowModel;

        private readonly Sprite icon;

        public RetentionBonusWindowConstructor()
        {

        }

        public RetentionBonusWindowConstructor(Sprite icon)
        {
            this.icon = icon;
        }

        public void Construct(RetentionBonusWindow window)
        {
            if(icon == null)
            {
                windowModel.Hide(window, true);
                return;
            }

            window.SetIcon(icon);
        }
    }
}
