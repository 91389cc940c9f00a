/*
 * Game lifecycle signals. The pause signal carries a bool, and the others carry no data.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameStartSignal : HSignal
    {
    }

    public class GamePauseSignal : HSignal<bool>
    {
    }

    public class GameLoseSignal : HSignal
    {
    }

    public class GameContinueSignal : HSignal
    {
    }

    public class GameOverSignal : HSignal
    {
    }

    public class GameRestartSignal : HSignal
    {
    }
}
