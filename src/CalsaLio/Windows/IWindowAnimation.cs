/*
 * Contract for playing a window's show and hide animations; each call returns a float.
 */
namespace CalsaLio.Windows
{
    public interface IWindowAnimation
    {
        float Show();
        float Hide();
    }
}
