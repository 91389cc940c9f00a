/*
 * Sets up the injection context for the window system. It binds one shared window model and the
 * scene's WindowFactory across contexts, and attaches mediators to window-sound and close-button
 * views. It also wires two signals to commands: the map-bindings signal runs the seven window bind
 * commands, and the post-bindings signal runs the command that initializes the window model.
 */
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.Profile.Avatars;
using CalsaLio.AsyncLoader.Commands;
using CalsaLio.Economy;
using CalsaLio.Leaderboards.ContextBinding;
using CalsaLio.Quit;
using CalsaLio.Settings;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;
using CalsaLio.Windows.Audio;
using CalsaLio.Windows.Commands;
using CalsaLio.Windows.Factory;
using UnityEngine;

namespace CalsaLio.Windows.Context
{
    public class WindowContext : HContext
    {
        public WindowContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            Debug.Log("[WindowContext] mapBindings()");

            injectionBinder.Bind<IWindowModel>().To<WindowModel>().ToSingleton().CrossContext();
            // The factory is looked up in the scene while bindings are being mapped, so a
            // WindowFactory must already exist in the loaded scene at that moment.
            injectionBinder.Bind<WindowFactory>().ToValue(Object.FindObjectOfType<WindowFactory>()).CrossContext();
        
            mediationBinder.BindView<WindowSound>().ToMediator<WindowSoundMediator>();
            // Each CloseWindowButton gets two mediators: one for closing and one for the shared
            // button sound.
            mediationBinder.BindView<CloseWindowButton>().ToMediator<CloseWindowButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            // InSequence runs these commands one at a time in the listed order.
            commandBinder.Bind<HMapContextBindingsSignal>()
                .To<BindAsyncLoaderCommand>()
                .To<BindCurrencyBonusWindowCommand>()
                .To<BindSettingsWindowCommand>()
                .To<BindLeaderboardsWindowCommand>()
                .To<BindAvatarsWindowCommand>()
                .To<BindCustomizationWindowCommand>()
                .To<BindQuitWindowCommand>()
                .InSequence();
            
            commandBinder.Bind<HPostContextBindingsSignal>()
                .To<InitWindowModelCommand>()
                .InSequence();
        }
    }
}
