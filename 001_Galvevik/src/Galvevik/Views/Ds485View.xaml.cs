using System.Windows.Controls;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for Ds485View.xaml
    /// </summary>
    public partial class Ds485View : UserControl
    {
        public Ds485View()
        {
            InitializeComponent();
        }
    }
}
