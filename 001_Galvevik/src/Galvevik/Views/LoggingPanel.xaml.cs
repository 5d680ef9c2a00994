using System.Windows.Controls;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for LoggingPanel.xaml
    /// </summary>
    public partial class LoggingPanel : UserControl
    {
        public LoggingPanel()
        {
            InitializeComponent();
        }
    }
}
