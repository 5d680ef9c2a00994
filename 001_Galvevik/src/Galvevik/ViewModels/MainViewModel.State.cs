/*
 * Holds the shared state of the main view model. It declares the backing fields for its notifying
 * properties, the MenuState enum, and the plain settings the window, views and controls read and
 * write. It also declares the command properties and the PropertyChanged plumbing. Only
 * OnPropertyChanged tells bindings about a change. The auto-properties declared here raise nothing
 * when assigned, so a view only sees their new values when a binding re-reads them. RateChanged is
 * the one computed member: it compares the selected measurement rate with RATE and can accept the
 * selection as the device rate.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Arction.Wpf.Charting;
using Galvevik.Helpers;
using static Galvevik.Helpers.MiscModule;

namespace Galvevik.ViewModels
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        #region backing fields of the notifying properties
        private float _FilterFlowLevel;
        private float _FilterFlowState;
        private float _GlobalTareValue;
        private string _MESSAGES_COLOR;
        private string _FIRMWARE_VERSION;
        private int _FLAG;
        private int _GlobalMask;
        private int _HEARTBEAT;
        private int _IDSIZE;
        private string _INFO_HOLDNET;
        private bool _IPSTAT;
        private bool _IsHelpVisible;
        private bool _LCINTEG;
        private double _MAIN_OPACITY;
        private string _MenuDescription;
        private string _MenuTitle;
        private float _MeasuredValue;
        private int _NODEIDH;
        private int _NODEIDL;
        private uint _STOR1;
        private uint _STOR2;
        private uint _STOR3;
        private uint _STOR4;
        private uint _STOR5;
        private uint _STOR6;
        private uint _STOR7;
        private uint _STOR8;
        private uint _STOR9;
        private bool _OLDVAL;
        private bool _SCALON;
        private int _SERH;
        private int _SERIAL_NUMBER;
        private int _SERL;
        private float _SensorGain;
        private float _SMAX;
        private float _SMIN;
        private float _SOFS;
        private float _SOUT;
        private int _SPHY;
        private int _SpeedLevel;
        private bool _SPSTAT;
        private float _SensorRaw;
        private int _STAT;
        private float _SystemValue;
        private string _SYS_ADVCAL_FORMAT;
        private string _SYS_CAL_FORMAT;
        private string _SYS_INFO;
        private string _SYS_INFO_FORMAT;
        private bool _SYSOR;
        private bool _SYSUR;
        private float _SampleSize;
        private float _TEMP;
        private bool _TEMPOR;
        private bool _TEMPUR;
        private string _THEME_APPVER;
        private SolidColorBrush _THEME_BORDERDISABLED;
        private SolidColorBrush _THEME_BORDERFOCUS;
        private SolidColorBrush _THEME_BORDERNORMAL;
        private SolidColorBrush _THEME_BUTTONBACKDISABLED;
        private SolidColorBrush _THEME_BUTTONBACKDOWN;
        private SolidColorBrush _THEME_BUTTONBACKFOCUS;
        private SolidColorBrush _THEME_BUTTONBACKHOVER;
        private SolidColorBrush _THEME_BUTTONBACKNORMAL;
        private SolidColorBrush _THEME_BUTTONFOREDISABLED;
        private SolidColorBrush _THEME_BUTTONFOREDOWN;
        private SolidColorBrush _THEME_BUTTONFOREHOVER;
        private SolidColorBrush _THEME_BUTTONFORENORMAL;
        private SolidColorBrush _THEME_CHARTAXISES;
        private SolidColorBrush _THEME_CHARTBACK;
        private SolidColorBrush _THEME_CHARTGRAPH;
        private SolidColorBrush _THEME_CHARTGRAPHGRID;
        private SolidColorBrush _THEME_CHARTRECTANGLE;
        private SolidColorBrush _THEME_CHARTTIME;
        private SolidColorBrush _THEME_CHARTTITLE;
        private SolidColorBrush _THEME_CHARTVALUE;
        private SolidColorBrush _THEME_CHILD1;
        private SolidColorBrush _THEME_CHILD2;
        private SolidColorBrush _THEME_CHILD3;
        private string _THEME_COMPANY;
        private bool _THEME_CORRECTIONDIRECTION;
        private float _THEME_CORRECTIONFACTOR;
        private DateTime _THEME_DATE;
        /// <summary>
        /// Unlike the theme colour fields around it, this holds a Color, not a SolidColorBrush.
        /// Anything that binds it where a Brush is expected needs a brush built from it.
        /// </summary>
        private Color _THEME_DROPDOWNSELECTED;
        private string _THEME_EMAIL;
        private SolidColorBrush _THEME_FIELDBACKDISABLED;
        private SolidColorBrush _THEME_FIELDBACKDOWN;
        private SolidColorBrush _THEME_FIELDBACKHOVER;
        private SolidColorBrush _THEME_FIELDBACKNORMAL;
        private SolidColorBrush _THEME_FIELDFOREDISABLED;
        private SolidColorBrush _THEME_FIELDFOREDOWN;
        private SolidColorBrush _THEME_FIELDFOREHOVER;
        private SolidColorBrush _THEME_FIELDFORENORMAL;
        private SolidColorBrush _THEME_FORMBACK;
        private SolidColorBrush _THEME_FORMDISPLAYBACK;
        private SolidColorBrush _THEME_FORMTEXT;
        private SolidColorBrush _THEME_HEADERS;
        private SolidColorBrush _THEME_HELPBACK;
        private SolidColorBrush _THEME_HELPFORE;
        private SolidColorBrush _THEME_LCDBACK;
        private SolidColorBrush _THEME_LCDFORE;
        private SolidColorBrush _THEME_LCDINACTIVE;
        private SolidColorBrush _THEME_LIVE;
        /// <summary>
        /// The three logo fields are ImageSource, so they can hold any WPF image, whether a bitmap
        /// or a drawing. They default to null, which an Image shows as empty.
        /// </summary>
        private ImageSource _THEME_LOGO;
        private ImageSource _THEME_LOGOCUSTOM;
        private ImageSource _THEME_LOGOSMALL;
        private string _THEME_LONGNAME;
        private SolidColorBrush _THEME_MENUDISABLED;
        private SolidColorBrush _THEME_MENUDOWN;
        private SolidColorBrush _THEME_MENUFORE;
        private SolidColorBrush _THEME_MENUHOVER;
        private SolidColorBrush _THEME_MESSAGEEMERGENCY;
        private SolidColorBrush _THEME_MESSAGEHEARTBEAT;
        private SolidColorBrush _THEME_MESSAGEHEX;
        private SolidColorBrush _THEME_MESSAGENORMAL;
        private bool _THEME_MODE;
        private string _THEME_MODELA;
        #endregion

        /// <summary>
        /// The state a form is in; leaving Algorithm or Sequences for another menu asks first.
        /// </summary>
        public enum MenuState
        {
            /// <summary>
            /// Normal is the value FormState starts with, so a new view model never asks before a
            /// menu change until FormState is set to Algorithm or Sequences.
            /// </summary>
            Normal,
            Algorithm,
            Sequences,
        }

        #region state the window, the views and the controls share
        /// <summary>
        /// This and the other auto-properties in this region never call OnPropertyChanged. A
        /// binding reads them once when it is evaluated and does not update when code assigns them
        /// later. Without an initializer, the two separator strings that follow start as null.
        /// </summary>
        public string ApplicationFamilyName { get; set; }
        public string NumberCommaSeparator { get; set; }
        public string NumberGroupSeparator { get; set; }
        /// <summary>
        /// FormState is a plain auto-property. Changing it updates no binding, and code that
        /// decides whether to ask before leaving a menu must read it directly.
        /// </summary>
        public MenuState FormState { get; set; } = MenuState.Normal;
        /// <summary>
        /// Name of the selected menu tile, as MaMenu stores it.
        /// </summary>
        public string CurrentMenu { get; set; } = "";
        /// <summary>
        /// Name of the page shown in the main section.
        /// </summary>
        public string ActivePage { get; set; } = "";
        /// <summary>
        /// The object whose properties the validated text boxes edit.
        /// </summary>
        public object SelectedObject { get; set; }
        /// <summary>
        /// Empty until ConnectToDevice has connected the selected driver.
        /// </summary>
        public string CONNECTION_TYPE { get; set; } = "";
        /// <summary>
        /// ConnectionMode starts empty like CONNECTION_TYPE, LibType and Protocol. Code that tests
        /// for an empty string rather than null works on these four before any connection.
        /// </summary>
        public string ConnectionMode { get; set; } = "";
        /// <summary>
        /// The CAN adapter type the driver was connected through.
        /// </summary>
        public string LibType { get; set; } = "";
        /// <summary>
        /// Starts at 0, so it holds a number even when no port has been chosen.
        /// </summary>
        public int SELECTED_COMPORT { get; set; } = 0;
        /// <summary>
        /// The protocol of the connection, taken when connecting, and VERS, which nothing sets and
        /// the parameter export writes.
        /// </summary>
        public string Protocol { get; set; } = "";
        public int VERS { get; set; }
        /// <summary>
        /// Both flags start false and are plain auto-properties, so only code that reads them sees
        /// a change.
        /// </summary>
        public bool RestartPending { get; set; } = false;
        public bool ChartColor { get; set; } = false;
        /// <summary>
        /// Hidden keeps the element's layout space while not drawing it, whereas Collapsed would
        /// remove the space. Assigning Visible later does not reach a binding, because this
        /// auto-property raises no PropertyChanged.
        /// </summary>
        public Visibility IO_ACTIVITY { get; set; } = Visibility.Hidden;
        /// <summary>
        /// The streaming type chosen from CAN_MSG_STREAMING (the constructor takes its first entry);
        /// CanMessageStreamingType writes it.
        /// </summary>
        public ComboBoxListItem CAN_MSG_STREAMING_SELECTED { get; set; }
        /// <summary>
        /// The measurement rates the device offers, indexed by rate code; the same list as
        /// MEAS_RATE.
        /// </summary>
        public ObservableCollection<ComboBoxListItem> Rates { get { return MEAS_RATE; } }
        /// <summary>
        /// True when the selected measurement rate differs from the rate the device runs at
        /// (RATE); setting it false takes the selected rate as the device's.
        /// </summary>
        public bool RateChanged
        {
            // With no selection this is false, so nothing counts as changed before the rate list
            // has a selected item. Otherwise the selected item's Value goes through Convert.ToByte
            // and is compared with RATE. For example, Value 3 with RATE 5 gives true, and Value 5
            // with RATE 5 gives false. A Value outside 0 to 255 makes Convert.ToByte throw
            // OverflowException, and a non-numeric string makes it throw FormatException.
            get { return MEAS_RATE_SELECTED != null && Convert.ToByte(MEAS_RATE_SELECTED.Value) != RATE; }
            // Assigning true does nothing. Only false has an effect: it copies the selected rate
            // into RATE, after which the getter returns false. The setter reads
            // MEAS_RATE_SELECTED.Value without a null check, so it needs a selected rate before
            // false is assigned.
            set { if (!value) RATE = Convert.ToByte(MEAS_RATE_SELECTED.Value); }
        }

        /// <summary>
        /// The main window; the constructor sets it last.
        /// </summary>
        private Window1 _mainWindow;
        /// <summary>
        /// The driver list entry of the driver SelectDriver created; ConnectToDevice connects by it.
        /// </summary>
        private DriverItem selectedDriverItem;
        /// <summary>
        /// The chart whose range changes OnChartRangeChanged follows.
        /// </summary>
        private LightningChart _Chart1;
        /// <summary>
        /// While false, traffic from the driver is not added to TRAFFIC_MESSAGES.
        /// </summary>
        internal bool TrafficAllowed;
        private bool loggingActive;
        private bool packetUpdate;

        /// <summary>
        /// Alerts that MiscModule.LogParameterFailure queues from its own threads.
        /// </summary>
        internal ConcurrentQueue<AlertBase.Alert> MessageQueue { get; } = new ConcurrentQueue<AlertBase.Alert>();
        #endregion

        #region commands bound by the constructor
        /// <summary>
        /// The private setters mean only MainViewModel can assign these commands. Each raises no
        /// PropertyChanged, so a button bound to one keeps the command it read when its binding was
        /// evaluated. A command assigned after the view has bound it is not picked up.
        /// </summary>
        public ICommand SelectDriverAction { get; private set; }
        public ICommand SetDriverAsDefaultAction { get; private set; }
        public ICommand Update_CMIN_Action { get; private set; }
        public ICommand AdvCalNumberFormatAction { get; private set; }
        public ICommand AdvCalAutoCalButton1Action { get; private set; }
        public ICommand AdvCalAutoCalButton2Action { get; private set; }
        public ICommand BasicCalAutoCalButton1Action { get; private set; }
        public ICommand BasicCalAutoCalButton2Action { get; private set; }
        public ICommand CalZeroAction { get; private set; }
        public ICommand CalZeroNowAction { get; private set; }
        public ICommand CalRemoveAction { get; private set; }
        public ICommand BasicCalTableCalButtonAction { get; private set; }
        public ICommand AdvCompensatedCalTableCalButtonAction { get; private set; }
        public ICommand ShuntCalButtonAction { get; private set; }
        public ICommand UnitsUpdateButtonAction { get; private set; }
        public ICommand ResetUserCalibrationAction { get; private set; }
        public ICommand ResetFactoryCalibrationAction { get; private set; }
        public ICommand PasswordChangeButtonAction { get; private set; }
        public ICommand LoggingAction { get; private set; }
        public ICommand BackToLiveAction { get; private set; }
        public ICommand LoadAnotherLogFileAction { get; private set; }
        public ICommand ExportDeviceAction { get; private set; }
        public ICommand RestoreDeviceAction { get; private set; }
        public ICommand CopyUnitsToUserAction { get; private set; }
        public ICommand AdvCalTableCalButtonAction { get; private set; }
        public ICommand CanMessageSaveAction { get; private set; }
        public ICommand MantraCanRebootAction { get; private set; }
        public ICommand MantraCanFullRebootAction { get; private set; }
        public ICommand CanMessageStartStopPacketUpdateAction { get; private set; }
        public ICommand CanMessageStreamingTypeAction { get; private set; }
        public ICommand CanopenStartStreamingAction { get; private set; }
        public ICommand CanopenStopStreamingAction { get; private set; }
        public ICommand MantraCanCommunicationUpdateAction { get; private set; }
        public ICommand CanopenCommunicationUpdateAction { get; private set; }
        public ICommand MantraBusCommunicationUpdateAction { get; private set; }
        public ICommand ModbusCommunicationUpdateAction { get; private set; }
        public ICommand AsciiCommunicationUpdateAction { get; private set; }
        public ICommand CanopenPDOSaveAction { get; private set; }
        public ICommand CanopenNMTStartAction { get; private set; }
        public ICommand CanopenNMTStopAction { get; private set; }
        public ICommand CanopenNMTPreopAction { get; private set; }
        public ICommand CanopenNMTSyncAction { get; private set; }
        public ICommand CanopenNMTResetNodeAction { get; private set; }
        public ICommand CanopenNMTResetCommsAction { get; private set; }
        public ICommand CanopenRebootAction { get; private set; }
        public ICommand CanopenRebootFullAction { get; private set; }
        public ICommand ModbusRebootFullAction { get; private set; }
        public ICommand AsciiRebootFullAction { get; private set; }
        public ICommand CanopenResetToDefaultAction { get; private set; }
        public ICommand CanopenRestoreAllParamsAction { get; private set; }
        public ICommand CanopenRestoreCommsProfileAction { get; private set; }
        public ICommand CanopenRestoreCanCommsAction { get; private set; }
        public ICommand ResetViewAction { get; private set; }
        public ICommand ExportCanopenMessagesAction { get; private set; }
        public ICommand ExportMantracanMessagesAction { get; private set; }
        public ICommand ClearCanopenMessagesAction { get; private set; }
        public ICommand SetCanHeartbeatAction { get; private set; }
        public ICommand ConvertUnitsAction { get; private set; }
        public ICommand ConnectToDeviceAction { get; private set; }
        public ICommand ConnectToDemoAction { get; private set; }
        public ICommand ExportTrafficMessagesAction { get; private set; }
        public ICommand SaveUserDataAction { get; private set; }
        #endregion

        /// <summary>
        /// WPF bindings subscribe here when the view model is a DataContext. OnPropertyChanged is
        /// the one place in this part that raises the event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the calling property; an empty name refreshes every binding.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional operator reads the event field once, then calls what it read.
            // With no subscribers nothing happens. A handler removed by another thread between the
            // check and the call does not cause a NullReferenceException. When a property setter
            // calls this with no argument, the compiler passes that property's own name through
            // CallerMemberName.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
