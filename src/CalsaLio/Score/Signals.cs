/*
 * Score signals: the current-score and best-score signals carry the new int value, and the update
 * signal carries nothing.
 */
using CalsaLio.Strange;

namespace CalsaLio.Score
{
    public class OnCurrentScoreChangeSignal : HSignal<int>
    {}

    public class OnBestScoreChangeSignal : HSignal<int>
    {}
    
    public class UpdateBestScoreSignal : HSignal
    {}
}
