/*
 * Answers the bonus query by asking the injected bonus item model, which CoreContext binds to the
 * retention bonus.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.Api;
using JetBrains.Annotations;

namespace CalsaLio.Economy.Bonuses
{
    [UsedImplicitly]
    public class BonusesModel : IBonusesModel
    {
        [Inject]
        private IBonusItemModel retentionBonus;

        public bool IsItemInBonuses(CustomizationID id)
        {
            return retentionBonus.IsItemInBonus(id);
        }
    }
}
