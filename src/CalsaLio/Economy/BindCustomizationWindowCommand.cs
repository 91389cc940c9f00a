/*
 * Attaches the customization item mediator and a button sound mediator to every
 * CustomizationItemButton view.
 */
using CalsaLio.Economy.Customization;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.Economy
{
    public class BindCustomizationWindowCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.
                BindView<CustomizationItemButton>().
                ToMediator<CustomizationItemMediator>().
                ToMediator<HButtonSoundMediator>();
        }
    }
}
