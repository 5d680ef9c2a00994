using System.Windows;
using System.Windows.Controls;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for DataChartView.xaml
    /// </summary>
    public partial class DataChartView : UserControl
    {
        public DataChartView()
        {
            InitializeComponent();
            capDataViewer.ViewXY.PointLineSeries.Add(new Arction.Wpf.Charting.SeriesXY.PointLineSeries());
        }

        /// <summary>
        /// Shows the chart with its data, or hides it.
        /// </summary>
        internal void VisualizeData(bool visible)
        {
            capDataViewer.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
