using System.Collections.ObjectModel;
using System.Linq;
using static Galvevik.Helpers.MiscModule;

namespace Galvevik.Helpers
{
    /// <summary>
    /// The choice lists the view model starts with, one collection each; the view model's list
    /// properties hold these instances until its constructor sets its own.
    /// </summary>
    internal static class DataGridHelper
    {
        internal static ObservableCollection<ComboBoxListItem> ConSerialPortNR = new ObservableCollection<ComboBoxListItem>(
            Enumerable.Range(1, 16).Select(port => new ComboBoxListItem(Value: port, Text: "COM" + port)));

        internal static ObservableCollection<ComboBoxListItem> ConBaudrateNR = Items(1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200);

        internal static ObservableCollection<ComboBoxListItem> ConInfoFormatNR = Formats();

        internal static ObservableCollection<ComboBoxListItem> ComboAdvCalInfoFormatNR = Formats();

        /// <summary>
        /// The CAN adapter types, as the export names them; the CAN drivers take IXXAT and Vector.
        /// </summary>
        internal static ObservableCollection<ComboBoxListItem> ConControllerNR = Texts("Kvaser", "Pcan", "PcanTp", "PET", "Demo", "Vector", "IXXAT");

        internal static ObservableCollection<ComboBoxListItem> ConIDTypeNR = Texts("Standard", "Extended");

        internal static ObservableCollection<ComboBoxListItem> ComboMeasurementRateNR = Texts("5.2Hz", "13.8Hz", "27.7Hz", "57.6Hz", "115Hz", "236Hz", "472Hz", "964Hz");

        internal static ObservableCollection<ComboBoxListItem> ComboUnitsNR = Texts("Custom");

        internal static ObservableCollection<ComboBoxListItem> ComboSetTempPointsNR = new ObservableCollection<ComboBoxListItem>
        {
            new ComboBoxListItem(Value: 5, Text: "5"),
        };

        internal static ObservableCollection<ComboBoxListItem> ComboConvUnitsNR = Texts("Custom");

        internal static ObservableCollection<ComboBoxListItem> ComboCANBitratesNR = Texts("20k", "62.5k", "125k", "250k", "500k", "800k", "1M", "2M");

        internal static ObservableCollection<ComboBoxListItem> ConMessagePacketLengthNR = Items(1, 2, 3, 4, 5, 6, 7, 8);

        internal static ObservableCollection<ComboBoxListItem> ConMessagePositionNR = Items(1, 2, 3, 4, 5, 6, 7, 8);

        internal static ObservableCollection<ComboBoxListItem> ConMessageFormatNR = Texts("Integer", "Float");

        internal static ObservableCollection<ComboBoxListItem> ConMessageSubFormatNR = Texts("Signed", "Unsigned");

        internal static ObservableCollection<ComboBoxListItem> ConMessageTriggerNR = Texts("Timed", "None", "Cancel");

        internal static ObservableCollection<ComboBoxListItem> ConMessageStreamingNR = Texts("On", "Off");

        internal static ObservableCollection<ComboBoxListItem> ConMessageSourceNR = Texts("Output", "Raw");

        internal static ObservableCollection<ComboBoxListItem> LoggingRatesListItems = Texts("5.2Hz", "13.8Hz", "27.7Hz", "57.6Hz", "115Hz", "236Hz", "472Hz", "964Hz");

        /// <summary>
        /// One entry per number, the number as its value and its text.
        /// </summary>
        private static ObservableCollection<ComboBoxListItem> Items(params int[] values)
        {
            return new ObservableCollection<ComboBoxListItem>(values.Select(value => new ComboBoxListItem(Value: value, Text: value.ToString())));
        }

        /// <summary>
        /// One entry per text, its position as the value.
        /// </summary>
        private static ObservableCollection<ComboBoxListItem> Texts(params string[] texts)
        {
            return new ObservableCollection<ComboBoxListItem>(texts.Select((text, index) => new ComboBoxListItem(Value: index, Text: text)));
        }

        /// <summary>
        /// The number formats a value can be shown in, the format string as the value.
        /// </summary>
        private static ObservableCollection<ComboBoxListItem> Formats()
        {
            return new ObservableCollection<ComboBoxListItem>(new[] { "0", "0.0", "0.00", "0.000" }.Select(format => new ComboBoxListItem(Value: format, Text: format)));
        }
    }
}
