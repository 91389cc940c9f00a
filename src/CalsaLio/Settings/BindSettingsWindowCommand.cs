/*
 * Registers the view-to-mediator bindings for the settings screen. Both toggles get a toggle sound
 * mediator and the About button gets a button sound mediator, each alongside its own mediator. The
 * two clear-data buttons and the nickname field get only their own mediator, so these bindings
 * give them no sound.
 */
using CalsaLio.Profile.Nicknames;
using CalsaLio.Settings.ClearData;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.Settings
{
    public class BindSettingsWindowCommand : HBindCommand
    {
        #region Execution

        public override void Execute()
        {
            mediationBinder.
                BindView<SfxToggle>().
                ToMediator<SfxToggleMediator>().
                ToMediator<HToggleSoundMediator>();

            mediationBinder.
                BindView<MusicToggle>().
                ToMediator<MusicToggleMediator>().
                ToMediator<HToggleSoundMediator>();

            mediationBinder.
                BindView<AboutButton>().
                ToMediator<AboutButtonMediator>().
                ToMediator<HButtonSoundMediator>();
            
            mediationBinder.
                BindView<ClearDataButton>().
                ToMediator<ClearDataButtonMediator>();

            mediationBinder.
                BindView<ConfirmClearDataButton>().
                ToMediator<ConfirmClearDataButtonMediator>();

            mediationBinder.
                BindView<NicknameView>().
                ToMediator<NicknameMediator>();
        }

        #endregion
    }
}
