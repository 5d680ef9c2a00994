using System.Windows.Controls;
using Galvevik.ViewModels;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for GraphView.xaml
    /// </summary>
    public partial class GraphView : UserControl
    {
        public GraphView()
        {
            InitializeComponent();
            ChartScreen.ViewXY.PointLineSeries.Add(new Arction.Wpf.Charting.SeriesXY.PointLineSeries());
        }

        /// <summary>
        /// True lets the time axis be zoomed through a log file; live time is not zoomed.
        /// </summary>
        internal void ToggleTimeAxis(bool logFile)
        {
            ChartScreen.ViewXY.XAxes[0].ZoomingEnabled = logFile;
        }

        /// <summary>
        /// Titles the chart with the measuring unit.
        /// </summary>
        internal void SetMeasuringUnit()
        {
            ChartScreen.Title.Text = ((MainViewModel)DataContext).UnitsText;
        }

        /// <summary>
        /// Sets the chart back to live data: old points are dropped as new ones come in.
        /// </summary>
        internal void ReloadChart()
        {
            ChartScreen.ViewXY.DropOldSeriesData = true;
            SetMeasuringUnit();
        }
    }
}
