using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Obtador.Helpers
{
    /// <summary>
    /// Converts a xaml brush to a Color
    /// For use when adding bindable Brush properties to .net4 compatible Drivers
    /// </summary>
    public class BrushToColorConverter : IValueConverter
    {

        /// <summary>
        /// Converts a Brush to a Color
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a SolidColorBrush has one colour. For any other brush, or null, the binding gets
            // UnsetValue and the target keeps its default.
            return value is SolidColorBrush brush ? brush.Color : System.Windows.DependencyProperty.UnsetValue;
        }


        /// <summary>
        /// Converts back from a colour to a brush
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs value to be a boxed Color, otherwise it throws InvalidCastException.
            // Every call returns a new brush.
            return new SolidColorBrush((Color)value);
        }
    }
}
