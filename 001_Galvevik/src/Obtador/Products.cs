/*
 * Describes the supported devices. The static Products class holds the protocol and interface
 * enums, a Device record type, and a Devices list that its static constructor fills with two
 * entries, each with an image loaded as a WPF pack resource from this assembly.
 * TrafficTypeConverter is a one-way binding converter that turns a bool into a TX or RX label.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace Obtador
{
    namespace Helpers
    {
        public static class Products
        {
            public enum Protocols { ALL, ASCII, MODBUS, MANTRABUS, MANTRACAN, CANOPEN, USB, }

            public enum Interfaces { CANOPEN, RS232, RS485, USB, }

            public class Device
            {
                public string Category { get; set; }
                public string Description { get; set; }
                public string DescriptionDetails { get; set; }
                public BitmapImage DeviceImage { get; set; }
                public string DriverName { get; set; }
                public Interfaces Interface { get; set; }
                public string Name { get; set; }
                public Protocols Protocol { get; set; }
                public double Width { get; set; }
            }

            /// <summary>
            /// Created and filled by the static constructor, so the list is already populated when
            /// it is first read.
            /// </summary>
            internal static List<Device> Devices;
            internal static void InitializeCatalog()
            {
                
            }

            internal static BitmapImage LoadImage(string path)
            {
                Uri uri = new Uri("pack://application:,,,/" + typeof(Device).Assembly.GetName().Name + ";component/" + path, UriKind.Absolute);
                return new BitmapImage(uri);
            }

            /// <summary>
            /// Any exception thrown here, including one from LoadImage, makes this access and every
            /// later access to Products throw TypeInitializationException.
            /// </summary>
            static Products()
            {
                Devices = new List<Device>();
                Devices.Add(new Device { Category = "Sensor", Description = "DSC05", DeviceImage = LoadImage("Obtador_Helpers/p2rf2_standard.png"), DriverName = "DSC05.exe", Interface = Interfaces.CANOPEN, Name = "DSC05 Device", Protocol = Protocols.CANOPEN, Width = 195, DescriptionDetails = "P2RF2 Series" });
                Devices.Add(new Device { Category = "Sensor", Description = "DSC05+", DeviceImage = LoadImage("Obtador_Helpers/p2rf2r_standard.png"), DriverName = "DSC05+.exe", Interface = Interfaces.CANOPEN, Name = "DSC05+ Device", Protocol = Protocols.CANOPEN, Width = 195, DescriptionDetails = "P2RF2R Series" });
            }
        }

        public class TrafficTypeConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // true gives "TX " and false gives "RX ", each with a trailing space; a null or
                // non-bool value throws on the unboxing cast.
                return ((bool)value == true ? "TX " : "RX ");
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Returns null, so this converter supports only one-way bindings.
                return null;
            }
        }
    }
}
