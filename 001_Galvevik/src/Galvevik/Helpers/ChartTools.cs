using Arction.Wpf.Charting.Axes;

namespace Galvevik
{
    internal static class ChartTools
    {
        /// <summary>
        /// Fits the vertical axis to the data that lies in the horizontal axis's visible range.
        /// </summary>
        internal static void AutoScaleYAxisByVisibleXRange(AxisX horizontalAxis, AxisY verticalAxis)
        {
            verticalAxis.Fit(0, out bool _, true, false);
        }

        /// <summary>
        /// Fits the horizontal axis to the data that lies in the vertical axis's visible range.
        /// </summary>
        internal static void AutoScaleXAxisByVisibleYRange(AxisY verticalAxis, AxisX horizontalAxis)
        {
            horizontalAxis.Fit(0);
        }
    }
}
