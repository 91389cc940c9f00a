/*
 * Pool of activators that sets each component's enabled flag around the base pool steps. Init and
 * SetUp run the base step and then enable the activator. CleanUp runs the base step and then
 * disables it.
 */
using H.Games.DuneRacer.Common.Factories;

namespace H.Games.DuneRacer.Paths.Activators
{
    public class ActivatorPool : BaseItemPool<Activator>
    {
        public ActivatorPool(int startPoolSize) : base(startPoolSize) {}

        protected override void Init(Activator item)
        {
            base.Init(item);
            item.enabled = true;
        }

        protected override void SetUp(Activator item)
        {
            base.SetUp(item);
            item.enabled = true;
        }

        protected override void CleanUp(Activator item)
        {
            base.CleanUp(item);
            item.enabled = false;
        }
    }
}
