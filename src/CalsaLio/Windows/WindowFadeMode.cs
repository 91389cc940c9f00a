/*
 * Three fade settings for windows: None, Fade and Full.
 */
namespace CalsaLio.Windows
{
    public enum WindowFadeMode
    {
        None,
        Fade,
        Full
    }
}
