// Stand-in for Arction's LightningChart for WPF (package Arction.Wpf.Charting.LightningChart, not
// served here): a renderer, so a control that draws nothing; it only keeps what the program sets.
using System;
using System.Windows.Controls;
using Arction.Wpf.Charting.Titles;

namespace Arction.Wpf.Charting
{
    public class LightningChart : Control
    {
        public Views.ViewXY.ViewXY ViewXY { get; } = new Views.ViewXY.ViewXY();

        public ChartTitle Title { get; } = new ChartTitle();

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public struct SeriesPoint
    {
        public double X;
        public double Y;

        public SeriesPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public enum LineAntialias
    {
        None
    }

    public enum AxisValueType
    {
        DateTimeUnspecified
    }

    public enum XAxisScrollMode
    {
        None
    }

    public class LineStyle
    {
        public double Width { get; set; }

        public LineAntialias AntiAliasing { get; set; }
    }
}

namespace Arction.Wpf.Charting.Titles
{
    public class TitleBase
    {
        public string Text { get; set; }
    }

    public class ChartTitle : TitleBase
    {
    }
}
