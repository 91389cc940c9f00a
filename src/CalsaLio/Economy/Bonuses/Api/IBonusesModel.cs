/*
 * Contract for asking whether any bonus includes a customization item.
 */
using CalsaLio.API;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IBonusesModel
    {
        bool IsItemInBonuses(CustomizationID id);
    }
}
