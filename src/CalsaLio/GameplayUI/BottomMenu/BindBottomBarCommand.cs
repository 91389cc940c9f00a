/*
 * Registers the gameplay bottom bar's views with the inherited mediationBinder, so each view type
 * gets its mediators when an instance appears. Each button view gets its own behaviour mediator
 * plus HButtonSoundMediator. The retention bonus timer and the bottom menu view get only their own
 * mediator.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class BindBottomBarCommand : HBindCommand
    {
        public override void Execute()
        {
            // Chained ToMediator calls attach both mediators to the same view. Removing the second
            // call drops only HButtonSoundMediator and leaves the button's own mediator in place.
            mediationBinder.BindView<ContinueButton>().ToMediator<ContinueButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            mediationBinder.BindView<CustomizationButton>().ToMediator<CustomizationButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            // Bound to a single mediator, unlike the button views around it.
            mediationBinder.BindView<RetentionBonusTimerView>()
                .ToMediator<RetentionBonusTimerMediator>();
            
            mediationBinder.BindView<PauseButton>().ToMediator<PauseButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            mediationBinder.BindView<RestartButton>().ToMediator<RestartButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            
            mediationBinder.BindView<ReplayButton>()
                .ToMediator<ReplayButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            
            mediationBinder.BindView<ResumeButton>().ToMediator<ResumeButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            mediationBinder.BindView<SettingsButton>().ToMediator<SettingsButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            mediationBinder.BindView<SkipContinueButton>().ToMediator<SkipContinueButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            mediationBinder.BindView<QuitButton>().ToMediator<QuitButtonMediator>()
                .ToMediator<HButtonSoundMediator>();
            
            // The bottom menu container is bound after its buttons, and it has no sound mediator.
            mediationBinder.BindView<BottomMenuView>().ToMediator<BottomMenuMediator>();
        }
    }
}
