/*
 * Binds the close-application button to the mediator that quits the app and to the shared button
 * sound mediator.
 */
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.Quit
{
    public class BindQuitWindowCommand : HBindCommand
    {
        #region Command execution

        public override void Execute()
        {
            mediationBinder.
                BindView<CloseApplicationButton>().
                ToMediator<CloseApplicationButtonMediator>().
                ToMediator<HButtonSoundMediator>();
        }

        #endregion
    }
}
