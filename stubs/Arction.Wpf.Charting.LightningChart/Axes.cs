// Stand-in for Arction's LightningChart axes (package Arction.Wpf.Charting.LightningChart, not
// served here): they keep their range and settings; nothing is drawn.
using System;
using System.Linq;

namespace Arction.Wpf.Charting.Axes
{
    public class AxisBase
    {
    }

    public class AxisXYBase : AxisBase
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public bool ZoomingEnabled { get; set; }

        public AxisValueType ValueType { get; set; }

        public void SetRange(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }

    public class AxisX : AxisXYBase
    {
        public XAxisScrollMode ScrollMode { get; set; }

        /// <summary>Seconds since DateTime.MinValue.</summary>
        public double DateTimeToAxisValue(DateTime dateTime)
        {
            return (dateTime - DateTime.MinValue).TotalSeconds;
        }
    }

    public class AxisY : AxisXYBase
    {
        private readonly Views.ViewXY.ViewXY view;

        internal AxisY(Views.ViewXY.ViewXY view)
        {
            this.view = view;
        }

        /// <summary>
        /// Sets the range to the Y values of the view's series, widened by marginPercents of that
        /// span (half below, half above). Leaves the range as it is when there are no points.
        /// </summary>
        public void Fit(double marginPercents, out bool scaleChanged, bool ignoreLimits, bool ignoreHiddenSeries)
        {
            var values = view.PointLineSeries.SelectMany(s => s.Points).Select(p => p.Y).ToList();
            scaleChanged = false;
            if (values.Count == 0)
                return;
            var margin = (values.Max() - values.Min()) * marginPercents / 200;
            var minimum = values.Min() - margin;
            var maximum = values.Max() + margin;
            scaleChanged = minimum != Minimum || maximum != Maximum;
            SetRange(minimum, maximum);
        }
    }

    public class AxisRange
    {
        public AxisBase Parent { get; set; }
    }

    public class RangeChangedEventArgs : EventArgs
    {
        public AxisRange MainAxis { get; set; }
    }
}
