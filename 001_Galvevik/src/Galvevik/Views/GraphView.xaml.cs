using System.Windows.Controls;
using Arction.Wpf.Charting;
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
            ChartScreen.ViewXY.PointLineSeries.Add(new Arction.Wpf.Charting.SeriesXY.PointLineSeries(ChartScreen.ViewXY, ChartScreen.ViewXY.XAxes[0], ChartScreen.ViewXY.YAxes[0]));
        }

        /// <summary>
        /// True shows the X axis as the timestamps of a log file, false as the live time.
        /// </summary>
        internal void ToggleTimeAxis(bool logFile)
        {
            ChartScreen.ViewXY.XAxes[0].ValueType = logFile ? AxisValueType.DateTimeUnspecified : AxisValueType.Time;
        }

        /// <summary>
        /// Titles the chart with the measuring unit.
        /// </summary>
        internal void SetMeasuringUnit()
        {
            ChartScreen.Title.Text = ((MainViewModel)DataContext).UnitsText;
        }

        /// <summary>
        /// Sets the chart back to live data: old points are dropped as new ones scroll in.
        /// </summary>
        internal void ReloadChart()
        {
            ChartScreen.ViewXY.DropOldSeriesData = true;
            ChartScreen.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.Scrolling;
        }
    }
}
