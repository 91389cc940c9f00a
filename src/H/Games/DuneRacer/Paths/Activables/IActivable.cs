/*
 * Set up with Init, later switched on with Activate.
 */
namespace H.Games.DuneRacer.Paths.Activables
{
    public interface IActivable
    {
        void Init();

        void Activate();
    }
}
