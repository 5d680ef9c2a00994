/*
 * Holds the state the main window binds to: option lists for combo boxes, connection and status
 * text, traffic-panel geometry, logging settings and chart toggles. Most members are plain
 * auto-properties with defaults. The collections have no initializer, so they stay null until
 * something elsewhere in the class assigns them. One chart handler rescales the opposite axes
 * after a range change when ChartAutoScale is on. Two accessors pass the collapsed flag through to
 * the application's main window.
 */
using Arction.Wpf.Charting;
using Arction.Wpf.Charting.Axes;
using Arction.Wpf.Charting.Views.ViewXY;
using Galvevik.Helpers;
using Galvevik.Helpers.ChartModule;
using static Galvevik.Helpers.MiscModule;
using PluginInterface;
using Galvevik.Views;
using Obtador.Helpers;
using static Obtador.Helpers.Products;
using Notifications.Wpf;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows;

namespace Galvevik.ViewModels
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The primary and general CANopen PDO source lists are separate collections, so each can
        /// be filled and bound on its own.
        /// </summary>
        public ObservableCollection<ComboBoxListItem> CANOPEN_PDO_SOURCE_PRIMARY { get; set; }
        public ObservableCollection<ComboBoxListItem> CANOPEN_PDO_SOURCE { get; set; }


		public ObservableCollection<ComboBoxListItem> CANOPEN_TRANSMISSION_TYPES { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_SET1_FUNCTION { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_SET2_FUNCTION { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_RESULT_FUNCTION { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_DP { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_B485 { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_BUSB { get; set; }
        public ObservableCollection<ComboBoxListItem> COMBO_DS485_FUNC { get; set; }
        /// <summary>
        /// These hold single selected items rather than lists, and they start null until a
        /// selection is assigned.
        /// </summary>
        public ComboBoxListItem CAN_IDTYPES_SELECTED { get; set; }
        public ComboBoxListItem LOGGING_RATES_SELECTED { get; set; }
        public int CON_STATION { get; set; } = 0;
        /// <summary>
        /// This is only a name string, unlike DRIVERS below, which holds DriverItem objects.
        /// </summary>
        public string SelectedDriver { get; set; } = "IlexADC";
        /// <summary>
        /// The traffic view's position, size and sticky settings start at zero and false, so
        /// anything read before they are set gets an empty, non-sticky layout.
        /// </summary>
        public double TrafficPositionX { get; set; } = 0;
        public double TrafficPositionY { get; set; } = 0;
        public double TrafficWidth { get; set; } = 0;
        public double TrafficHeight { get; set; } = 0;
        public bool TrafficIsSticky { get; set; } = false;
        public double TrafficStickyValue { get; set; } = 0;
        /// <summary>
        /// Status and connection strings start empty rather than null.
        /// </summary>
        public string STATUS_LEFT { get; set; } = "";
        public string STATUS_APP { get; set; } = "";
        public string STATUS_DLL { get; set; } = "";
        public string CON_ID { get; set; } = "";
        public string LOGFILENAME { get; set; } = "";
        /// <summary>
        /// LOGGING_INTERVAL starts at 500. RATE is a byte, so any value assigned to it must fit 0
        /// to 255.
        /// </summary>
        public int LOGGING_INTERVAL { get; set; } = 500;
        public byte RATE { get; set; } = 0;

        /// <summary>
        /// It is off by default, which makes OnChartRangeChanged do nothing until it is switched
        /// on.
        /// </summary>
        public bool ChartAutoScale { get; set; } = false;
        private void OnChartRangeChanged(object sender, RangeChangedEventArgs e)
        {
            if (ChartAutoScale)
            {
                // The parent of the changed axis shows which direction moved. An X-axis change
                // drives every Y axis, and a Y-axis change drives every X axis.
                if (e.MainAxis.Parent is AxisX)
                {
                    // Set vertical axes based on visible horizontal range
                    AxisX horizontalAxis = (AxisX)e.MainAxis.Parent;
                    // Each Y axis is passed to ChartTools.AutoScaleYAxisByVisibleXRange with the
                    // same horizontal axis, so all of them follow one X range.
                    for (int i = 0; i < _Chart1.ViewXY.YAxes.Count; i++)
                        ChartTools.AutoScaleYAxisByVisibleXRange(horizontalAxis, _Chart1.ViewXY.YAxes[i]);
                }
                else if (e.MainAxis.Parent is AxisY)
                {
                    // Set horizontal axes based on visible vertical range
                    AxisY verticalAxis = (AxisY)e.MainAxis.Parent;
                    // In the mirror case, every X axis is scaled against the single vertical axis
                    // whose range changed.
                    for (int i = 0; i < _Chart1.ViewXY.XAxes.Count; i++)
                        ChartTools.AutoScaleXAxisByVisibleYRange(verticalAxis, _Chart1.ViewXY.XAxes[i]);
                }
            }
        }

        public string INFO_ERROR { get; set; } = "";
        /// <summary>
        /// The cursor, measuring and limit toggles and the communication-update enables all start
        /// false.
        /// </summary>
        public bool ChartShowCursor { get; set; } = false;
        public bool GalvevikCanCommunicationUpdate_Enabled { get; set; } = false;
        public bool GalvevikBusCommunicationUpdate_Enabled { get; set; } = false;
        public bool ModbusCommunicationUpdate_Enabled { get; set; } = false;
        public bool ChartMeasureX { get; set; } = false;
        public bool ChartLimits { get; set; } = false;

        public bool ChartMeasureY { get; set; } = false;
        /// <summary>
        /// The collapsed state is kept on the window rather than here, so this needs
        /// Application.Current with its MainWindow set to a Window1. Any other window type
        /// throws on the cast, and the call must come from the UI thread.
        /// </summary>
        internal bool GetWindowCollapsed()
        {
            return ((Window1)Application.Current.MainWindow).IsCollapsed;
        }

        /// <summary>
        /// Writes straight to the window, with the same window and thread requirements as
        /// GetWindowCollapsed.
        /// </summary>
        internal void SetWindowCollapsed(bool value)
        {
            ((Window1)Application.Current.MainWindow).IsCollapsed = value;
        }

        /// <summary>
        /// The driver list starts from DriverItem.Drivers. DEVICES has no initializer and stays
        /// null until it is assigned.
        /// </summary>
        public IList<DriverItem> DRIVERS { get; set; } = DriverItem.Drivers;
        public IList<Device> DEVICES { get; set; }

        public double DevicesWidth { get; set; } = 0;

        /// <summary>
        /// None of these format, unit, connection and rate lists is created here, so bindings see
        /// null until they are filled.
        /// </summary>
        public ObservableCollection<ComboBoxListItem> INFO_FORMAT { get; set; }
        public ObservableCollection<ComboBoxListItem> CELL_UNITS_LIST { get; set; }
        public ObservableCollection<ComboBoxListItem> CAL_INFO_FORMAT { get; set; }
        public ObservableCollection<ComboBoxListItem> ADV_CAL_INFO_FORMAT { get; set; }
        public ObservableCollection<ComboBoxListItem> CON_SERIALPORT { get; set; }
        public ObservableCollection<ComboBoxListItem> CON_BAUDRATE { get; set; }
        public ObservableCollection<ComboBoxListItem> CON_IDTYPE { get; set; }
        public ObservableCollection<ComboBoxListItem> CON_CONTROLLER { get; set; }
        public ObservableCollection<ComboBoxListItem> MEAS_RATE { get; set; }
        public ObservableCollection<ComboBoxListItem> ADV_CAL_UNITS { get; set; }
        public ObservableCollection<ComboBoxListItem> TEMP_POINTS { get; set; }


        /// <summary>
        /// The bitrate, ID type and unit lists for CAN and bus setup are also null until assigned.
        /// </summary>
        public ObservableCollection<ComboBoxListItem> CAN_BITRATES { get; set; }
        public ObservableCollection<ComboBoxListItem> MANTRABUS_BITRATES { get; set; }
        public ObservableCollection<ComboBoxListItem> CAN_IDTYPES { get; set; }
        public ObservableCollection<ComboBoxListItem> CONV_UNITS { get; set; }


    }
}
