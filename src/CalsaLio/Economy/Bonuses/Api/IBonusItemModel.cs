/*
 * Contract for one bonus source to report whether an item belongs to it.
 */
using CalsaLio.API;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IBonusItemModel
    {
        bool IsItemInBonus(CustomizationID id);
    }
}
