/*
 * Set up with Init, later switched off with Deactivate.
 */
namespace H.Games.DuneRacer.Paths.Activables
{
    public interface IDeactivable
    {
        void Init();

        void Deactivate();
    }
}
