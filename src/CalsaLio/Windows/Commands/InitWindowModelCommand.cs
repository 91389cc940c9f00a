/*
 * A command whose only work is to call Init on the injected window model.
 */
using CalsaLio.Strange;

namespace CalsaLio.Windows.Commands
{
    public class InitWindowModelCommand : HCommand
    {
        [Inject]
        private IWindowModel windowModel;

        public override void Execute()
        {
            windowModel.Init();
        }
    }
}
