/*
 * Pool of external activators that sets each component's enabled flag around the base pool steps.
 * Init and SetUp run the base step and then enable the component. CleanUp runs the base step and
 * then disables it.
 */
using H.Games.DuneRacer.Common.Factories;

namespace H.Games.DuneRacer.Paths.Activators.External
{
    public class ExternalActivatorPool : BaseItemPool<ExternalActivator>
    {
        public ExternalActivatorPool(int startPoolSize) : base(startPoolSize) {}

        protected override void Init(ExternalActivator item)
        {
            base.Init(item);
            item.enabled = true;
        }

        protected override void SetUp(ExternalActivator item)
        {
            base.SetUp(item);
            item.enabled = true;
        }

        protected override void CleanUp(ExternalActivator item)
        {
            base.CleanUp(item);
            item.enabled = false;
        }
    }
}
