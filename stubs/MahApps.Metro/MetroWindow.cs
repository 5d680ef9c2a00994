// Stand-in for MahApps.Metro's MetroWindow (package MahApps.Metro, not served here): a plain WPF Window.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
