using System.Windows.Controls;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for IdenView.xaml
    /// </summary>
    public partial class IdenView : UserControl
    {
        public IdenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the page from its top again.
        /// </summary>
        internal void ResetView()
        {
            idenScroll.ScrollToTop();
        }
    }
}
