// Stand-in for Arction's LightningChart XY series (package Arction.Wpf.Charting.LightningChart, not
// served here): a series keeps its points; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace Arction.Wpf.Charting.SeriesXY
{
    public abstract class SeriesBaseXY
    {
        public abstract void Clear();
    }

    public class PointLineSeriesBase : SeriesBaseXY
    {
        internal readonly List<SeriesPoint> Points = new List<SeriesPoint>();

        public LineStyle LineStyle { get; } = new LineStyle();

        public void AddPoints(SeriesPoint[] points, bool invalidateChart)
        {
            Points.AddRange(points);
        }

        public override void Clear()
        {
            Points.Clear();
        }

        /// <summary>False, with both values 0, when the series has no points.</summary>
        public bool GetXMinMax(out double min, out double max)
        {
            min = Points.Count == 0 ? 0 : Points.Min(p => p.X);
            max = Points.Count == 0 ? 0 : Points.Max(p => p.X);
            return Points.Count != 0;
        }
    }

    public class PointLineSeries : PointLineSeriesBase
    {
    }
}
