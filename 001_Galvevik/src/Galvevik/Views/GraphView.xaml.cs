using System;
using System.Linq;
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

        /// <summary>
        /// Draws the rows of a log file's text, parsed as OnLoadLog parses them, in place of the
        /// chart's points and fits the axes to them; text without rows leaves the chart as it is.
        /// </summary>
        internal void ShowLog(string text)
        {
            SeriesPoint[] points = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(row => Window1.LogPoint(row, ChartScreen.ViewXY.XAxes[0])).ToArray();
            if (points.Length == 0) return;
            ChartScreen.ViewXY.PointLineSeries[0].Clear();
            ChartScreen.ViewXY.PointLineSeries[0].AddPoints(points, false);
            ChartScreen.ViewXY.XAxes[0].SetRange(points.Min(p => p.X), points.Max(p => p.X));
            ChartScreen.ViewXY.YAxes[0].Fit(0, out bool _, true, false);
        }
    }
}
