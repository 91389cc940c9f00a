/*
 * MonoBehaviours implementing this are reset by ContinueController on each continue.
 */
namespace H.Games.DuneRacer.Gameplay.Common
{
    public interface IContinueAware
    {
        void ResetForContinue();
    }
}
