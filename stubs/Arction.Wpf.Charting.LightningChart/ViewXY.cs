// Stand-in for Arction's LightningChart XY view (package Arction.Wpf.Charting.LightningChart, not
// served here): holds the axes and series the program reads and writes; draws nothing.
using System.Collections.Generic;
using Arction.Wpf.Charting.Axes;
using Arction.Wpf.Charting.SeriesXY;

namespace Arction.Wpf.Charting.Views.ViewXY
{
    public class ViewXY
    {
        public ViewXY()
        {
            XAxes = new List<AxisX> { new AxisX() };
            YAxes = new List<AxisY> { new AxisY(this) };
        }

        public List<AxisX> XAxes { get; }

        public List<AxisY> YAxes { get; }

        public List<PointLineSeries> PointLineSeries { get; } = new List<PointLineSeries>();

        public bool DropOldSeriesData { get; set; }
    }
}
