/*
 * Window type with no behavior beyond the base Window class.
 */
using CalsaLio.Windows;

namespace CalsaLio.Leaderboards.Implementation.Views
{
    public class LeaderboardWindow : Window
    {
    }
}
