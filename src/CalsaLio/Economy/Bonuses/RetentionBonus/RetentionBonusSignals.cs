/*
 * Signals for the retention bonus. Collected and changed carry bonus data, and changed may carry
 * null. The timer update carries the seconds left.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusCollectedSignal : HSignal<IBonusData>
    {
    }

    public class RetentionBonusChangedSignal : HSignal<IBonusData>
    {
    }

    public class RetentionBonusTimerUpdateSignal : HSignal<int>
    {
    }
}
