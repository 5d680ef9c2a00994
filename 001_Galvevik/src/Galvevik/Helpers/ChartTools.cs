using Arction.Wpf.Charting.Axes;

namespace Galvevik.Helpers.ChartModule
{
    internal static class ChartTools
    {
        /// <summary>
        /// Fits the vertical axis to all the chart's points; the horizontal axis is not consulted.
        /// </summary>
        internal static void AutoScaleYAxisByVisibleXRange(AxisX horizontalAxis, AxisY verticalAxis)
        {
            verticalAxis.Fit(0, out bool _, true, false);
        }

        /// <summary>
        /// Fits the horizontal axis to all the chart's points; the vertical axis is not consulted.
        /// </summary>
        internal static void AutoScaleXAxisByVisibleYRange(AxisY verticalAxis, AxisX horizontalAxis)
        {
            horizontalAxis.Fit(0);
        }
    }
}
