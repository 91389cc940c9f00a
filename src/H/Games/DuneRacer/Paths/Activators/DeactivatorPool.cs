/*
 * Pool of deactivators that sets each component's enabled flag around the base pool steps. Init
 * and SetUp run the base step and then enable the deactivator. CleanUp runs the base step and then
 * disables it.
 */
using H.Games.DuneRacer.Common.Factories;

namespace H.Games.DuneRacer.Paths.Activators
{ 
    public class DeactivatorPool : BaseItemPool<Deactivator>
    {
        public DeactivatorPool(int startPoolSize) : base(startPoolSize) {}

        protected override void Init(Deactivator item)
        {
            base.Init(item);
            item.enabled = true;
        }

        protected override void SetUp(Deactivator item)
        {
            base.SetUp(item);
            item.enabled = true;
        }

        protected override void CleanUp(Deactivator item)
        {
            base.CleanUp(item);
            item.enabled = false;
        }
    }
}
