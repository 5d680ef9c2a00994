/*
 * Code-behind for a WPF window whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obtador
{
    public partial class StartupWindow : Window
    {
        public StartupWindow()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
