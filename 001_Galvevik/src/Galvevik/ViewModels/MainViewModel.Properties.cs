/*
 * Holds the starting values for the main window's state: theme text and brushes, user settings,
 * calibration points, button labels, visibility flags, combo-box selections, and the lists that
 * combos and message grids show. Each property wraps a private field that starts at a fixed value.
 * Every setter only stores its value, except CustomCellUnits, which also rebuilds the
 * CELL_UNITS_TEXT label. The combo selections are read from fixed indexes of DataGridHelper lists
 * when the instance is constructed, so those lists must already hold enough items at that point.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Galvevik.Helpers;
using Galvevik.Models;
using static Galvevik.Helpers.MiscModule;

namespace Galvevik.ViewModels
{
    /// <summary>
    /// Class that handles the interaction logic for the Main window
    /// </summary>
    public partial class MainViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region Shared Properties

/// <summary>
/// The theme strings all start empty, so any text built from them stays blank until they are
/// assigned.
/// </summary>
private string tHEME_MODELB = "";
public string THEME_MODELB { get { return tHEME_MODELB; } set { tHEME_MODELB = value; } }
private string tHEME_MODELC = "";
public string THEME_MODELC { get { return tHEME_MODELC; } set { tHEME_MODELC = value; } }
private string tHEME_PHONE = "";
public string THEME_PHONE { get { return tHEME_PHONE; } set { tHEME_PHONE = value; } }
private string tHEME_SALESORDER = "";
public string THEME_SALESORDER { get { return tHEME_SALESORDER; } set { tHEME_SALESORDER = value; } }
private string tHEME_SERIAL = "";
public string THEME_SERIAL { get { return tHEME_SERIAL; } set { tHEME_SERIAL = value; } }
private string tHEME_SHORTNAME = "";
public string THEME_SHORTNAME { get { return tHEME_SHORTNAME; } set { tHEME_SHORTNAME = value; } }
/// <summary>
/// Each instance creates its own brushes in these initializers, so changing the Color of one view
/// model's brush leaves other instances unchanged. The status bar starts as white text on black.
/// </summary>
private SolidColorBrush tHEME_STATUSBACK = new SolidColorBrush(Colors.Black);
public SolidColorBrush THEME_STATUSBACK { get { return tHEME_STATUSBACK; } set { tHEME_STATUSBACK = value; } }
private SolidColorBrush tHEME_STATUSFORE = new SolidColorBrush(Colors.White);
public SolidColorBrush THEME_STATUSFORE { get { return tHEME_STATUSFORE; } set { tHEME_STATUSFORE = value; } }
private string tHEME_SYSTEM = "";
public string THEME_SYSTEM { get { return tHEME_SYSTEM; } set { tHEME_SYSTEM = value; } }
private SolidColorBrush tHEME_TITLE = new SolidColorBrush(Colors.White);
public SolidColorBrush THEME_TITLE { get { return tHEME_TITLE; } set { tHEME_TITLE = value; } }
/// <summary>
/// The URL starts as a fixed value. The setter stores any string, with no format check.
/// </summary>
private string tHEME_URL = "https://www.vendor.example";
public string THEME_URL { get { return tHEME_URL; } set { tHEME_URL = value; } }
/// <summary>
/// Unlike the other text fields here, this starts as null rather than an empty string, so code that
/// reads it must allow for null.
/// </summary>
private string tOOLTIP_DESCRIPTION = null;
public string TOOLTIP_DESCRIPTION { get { return tOOLTIP_DESCRIPTION; } set { tOOLTIP_DESCRIPTION = value; } }
private string tOOLTIP_TITLE = "";
public string TOOLTIP_TITLE { get { return tOOLTIP_TITLE; } set { tOOLTIP_TITLE = value; } }
private string uNITS_CATEGORY = "";
public string UNITS_CATEGORY { get { return uNITS_CATEGORY; } set { uNITS_CATEGORY = value; } }
/// <summary>
/// The nine USR values all start at 0. They are single-precision floats, so any digits past about
/// seven significant figures are rounded away.
/// </summary>
private float uSR1 = 0;
public float USR1 { get { return uSR1; } set { uSR1 = value; } }
private float uSR2 = 0;
public float USR2 { get { return uSR2; } set { uSR2 = value; } }
private float uSR3 = 0;
public float USR3 { get { return uSR3; } set { uSR3 = value; } }
private float uSR4 = 0;
public float USR4 { get { return uSR4; } set { uSR4 = value; } }
private float uSR5 = 0;
public float USR5 { get { return uSR5; } set { uSR5 = value; } }
private float uSR6 = 0;
public float USR6 { get { return uSR6; } set { uSR6 = value; } }
private float uSR7 = 0;
public float USR7 { get { return uSR7; } set { uSR7 = value; } }
private float uSR8 = 0;
public float USR8 { get { return uSR8; } set { uSR8 = value; } }
private float uSR9 = 0;
public float USR9 { get { return uSR9; } set { uSR9 = value; } }
/// <summary>
/// VER starts at 0 and accepts any int, including negative values.
/// </summary>
private int vER = 0;
public int VER { get { return vER; } set { vER = value; } }

        // Main model
        public MainModel viewMainModel { get; set; }


        #endregion

        #region User Properties

        /// <summary>
        /// The filter level starts at 20. The setter has no range check, so negative values, zero
        /// or NaN are stored as given.
        /// </summary>
        private float fILTER_LEVEL = 20.0F;
        public float FILTER_LEVEL { get { return fILTER_LEVEL; } set { fILTER_LEVEL = value; } }

        /// <summary>
        /// The three info flags all start false, and setting them only stores the bool.
        /// </summary>
        private bool iNFO_NET = false;
        public bool INFO_NET { get { return iNFO_NET; } set { iNFO_NET = value; } }
        private bool iNFO_HOLD = false;
        public bool INFO_HOLD { get { return iNFO_HOLD; } set { iNFO_HOLD = value; } }
        private bool iNFO_ACTIVEFLAGS = false;
        public bool INFO_ACTIVEFLAGS { get { return iNFO_ACTIVEFLAGS; } set { iNFO_ACTIVEFLAGS = value; } }

        private void ApplyInfoFlags()
        {
        }
        
        #endregion

        #region Calibration Variables
        /// <summary>
        /// The load button's label starts as "Load Logged File". Changing it here only changes the
        /// stored string and does not alter what the button does.
        /// </summary>
        private string loadLOGButton = "Load Logged File";
        public string LOAD_LOG_BUTTON { get { return loadLOGButton; } set { loadLOGButton = value; } }
        /// <summary>
        /// These three start Hidden. In WPF, Hidden keeps an element's layout space while not
        /// drawing it, so switching to Visible does not move neighbouring controls, as Collapsed
        /// would.
        /// </summary>
        private Visibility loadAnotherBtnVisible = Visibility.Hidden;
        public Visibility LOAD_ANOTHER_VISIBLE { get { return loadAnotherBtnVisible; } set { loadAnotherBtnVisible = value; } }
        private Visibility trafficFlashVisible = Visibility.Hidden;
        public Visibility TRAFFIC_MESSAGE_VISIBLE { get { return trafficFlashVisible; } set { trafficFlashVisible = value; } }
        private Visibility clearChartBtnVisible = Visibility.Hidden;
        public Visibility CLEAR_CHART_VISIBLE { get { return clearChartBtnVisible; } set { clearChartBtnVisible = value; } }

        /// <summary>
        /// Both calibration dates start as the placeholder "Not Available" rather than a date. Code
        /// that parses them as dates must handle that text.
        /// </summary>
        private string standardCalibrationDate = "Not Available";
        public string StandardCalibrationDate { get { return standardCalibrationDate; } set { standardCalibrationDate = value; } }
        private string advancedCalibrationDate = "Not Available";
        public string AdvancedCalibrationDate { get { return advancedCalibrationDate; } set { advancedCalibrationDate = value; } }

        /// <summary>
        /// The units label and the logging button text start in disconnected wording. They are
        /// plain strings, not derived from any connection state.
        /// </summary>
        private string unitsText = "Not Connected";
        public string UnitsText { get { return unitsText; } set { unitsText = value; } }
        private string logging_BUTTONTEXT = "Disconnected";
        public string LOGGING_BUTTON_TEXT { get { return logging_BUTTONTEXT; } set { logging_BUTTONTEXT = value; } }
        /// <summary>
        /// The shunt calibration button text starts as "Enable". It is stored separately from any
        /// flag that tracks whether shunt calibration is active.
        /// </summary>
        private string shuntCalButtonAction_Text = "Enable";
        public string ShuntCalButtonAction_Text { get { return shuntCalButtonAction_Text; } set { shuntCalButtonAction_Text = value; } }


        /// <summary>
        /// The basic table inputs start at 0.5 and 3. BasicCalTableCalValue1 and
        /// BasicCalTableCalValue2 start at the same numbers, so before any edit each input point
        /// pairs with an equal value.
        /// </summary>
        private float basicCalTableCalInput1 = 0.5F;
        public float BasicCalTableCalInput1 { get { return basicCalTableCalInput1; } set { basicCalTableCalInput1 = value; } }
        private float basicCalTableCalInput2 = 3;
        public float BasicCalTableCalInput2 { get { return basicCalTableCalInput2; } set { basicCalTableCalInput2 = value; } }

        /// <summary>
        /// The advanced inputs start at 0.4 and 7.8. AdvCalTableCalValue1/2 and both compensated
        /// pairs start at the same numbers.
        /// </summary>
        private float advCalTableCalInput1 = 0.4F;
        public float AdvCalTableCalInput1 { get { return advCalTableCalInput1; } set { advCalTableCalInput1 = value; } }
        private float advCalTableCalInput2 = 7.8F;
        public float AdvCalTableCalInput2 { get { return advCalTableCalInput2; } set { advCalTableCalInput2 = value; } }

        private void ApplyAdvCalTableInputs()
        {
        }

        /// <summary>
        /// This flag starts false and is exposed through a method rather than a property, so
        /// callers can read it but not bind to it or set it. CalTableChanged only returns the
        /// stored flag.
        /// </summary>
        private bool calTableChanged = false;
        internal bool CalTableChanged()
        {
            return calTableChanged;
        }

        private float basicCalTableCalValue1 = 0.5F;
        public float BasicCalTableCalValue1 { get { return basicCalTableCalValue1; } set { basicCalTableCalValue1 = value; } }
        private float basicCalTableCalValue2 = 3;
        public float BasicCalTableCalValue2 { get { return basicCalTableCalValue2; } set { basicCalTableCalValue2 = value; } }
        /// <summary>
        /// The compensated table's inputs and values all start at 0.4 and 7.8, matching the
        /// uncompensated advanced table. The two tables differ only once one of them is edited.
        /// </summary>
        private float advCompensatedCalTableCalValue1 = 0.4F;
        public float AdvCompensatedCalTableCalValue1 { get { return advCompensatedCalTableCalValue1; } set { advCompensatedCalTableCalValue1 = value; } }
        private float advCompensatedCalTableCalValue2 = 7.8F;
        public float AdvCompensatedCalTableCalValue2 { get { return advCompensatedCalTableCalValue2; } set { advCompensatedCalTableCalValue2 = value; } }
        private float advCompensatedCalTableCalInput1 = 0.4F;
        public float AdvCompensatedCalTableCalInput1 { get { return advCompensatedCalTableCalInput1; } set { advCompensatedCalTableCalInput1 = value; } }
        private float advCompensatedCalTableCalInput2 = 7.8F;
        public float AdvCompensatedCalTableCalInput2 { get { return advCompensatedCalTableCalInput2; } set { advCompensatedCalTableCalInput2 = value; } }

        private float advCalTableCalValue1 = 0.4F;
        public float AdvCalTableCalValue1 { get { return advCalTableCalValue1; } set { advCalTableCalValue1 = value; } }
        private float advCalTableCalValue2 = 7.8F;
        public float AdvCalTableCalValue2 { get { return advCalTableCalValue2; } set { advCalTableCalValue2 = value; } }
        /// <summary>
        /// The auto-cal points start at different numbers from the table points: 0.5 and 7.8 for
        /// advanced, 1 and 2 for basic.
        /// </summary>
        private float advCalAutoCal1 = 0.5F;
        public float AdvCalAutoCal1 { get { return advCalAutoCal1; } set { advCalAutoCal1 = value; } }
        private float advCalAutoCal2 = 7.8F;
        public float AdvCalAutoCal2 { get { return advCalAutoCal2; } set { advCalAutoCal2 = value; } }
        private float basicCalAutoCal1 = 1;
        public float BasicCalAutoCal1 { get { return basicCalAutoCal1; } set { basicCalAutoCal1 = value; } }
        private float basicCalAutoCal2 = 2;
        public float BasicCalAutoCal2 { get { return basicCalAutoCal2; } set { basicCalAutoCal2 = value; } }
        /// <summary>
        /// This backs globalCanID and starts at 1. As a uint it cannot hold a negative id, and
        /// nothing here sets an upper bound.
        /// </summary>
        private uint localCanID = 1;

        #endregion


        #region User Property Setter Getters

        /// <summary>
        /// globalCanID reads and writes localCanID directly, with no range check on the new id.
        /// </summary>
        public uint globalCanID
        {
            get => localCanID;
            set { localCanID = value; }
        }

        #region Input Property Set/Get
        /// <summary>
        /// The enabled flags for the auto-cal, table-cal and PDO save actions all start false. They
        /// change only when something assigns them.
        /// </summary>
        private bool advCalAutoCalButton1Action_Enabled = false;
        public bool AdvCalAutoCalButton1Action_Enabled { get { return advCalAutoCalButton1Action_Enabled; } set { advCalAutoCalButton1Action_Enabled = value; } }
        
        private bool canopenPDOSave_Enabled = false;       
        public bool CanopenPDOSave_Enabled { get { return canopenPDOSave_Enabled; } set { canopenPDOSave_Enabled = value; } }
        
        private bool advCalAutoCalButton2Action_Enabled = false;
        public bool AdvCalAutoCalButton2Action_Enabled { get { return advCalAutoCalButton2Action_Enabled; } set { advCalAutoCalButton2Action_Enabled = value; } }
        
        private bool basicCalAutoCalButton1Action_Enabled = false;
        public bool BasicCalAutoCalButton1Action_Enabled { get { return basicCalAutoCalButton1Action_Enabled; } set { basicCalAutoCalButton1Action_Enabled = value; } }
        
        /// <summary>
        /// This holds the unit name typed by the user and starts empty.
        /// </summary>
        private string customCellUnits = "";
        public string CustomCellUnits
        {
            get { return customCellUnits; }
            // The setter stores the value, then reads it back through the getter to build the
            // label. For example, "kg" gives "Units (kg)", and null gives "Units ()" because C#
            // string concatenation treats null as empty. CELL_UNITS_TEXT has no setter, so this is
            // the only path here that changes that label.
            set { customCellUnits = value; cELL_UNITS_TEXT = "Units (" + CustomCellUnits + ")"; }
        }

        private bool basicCalAutoCalButton2Action_Enabled = false;
        public bool BasicCalAutoCalButton2Action_Enabled { get { return basicCalAutoCalButton2Action_Enabled; } set { basicCalAutoCalButton2Action_Enabled = value; } }
        private bool basicCalTableCalButtonAction_Enabled = false;
        public bool BasicCalTableCalButtonAction_Enabled { get { return basicCalTableCalButtonAction_Enabled; } set { basicCalTableCalButtonAction_Enabled = value; } }

        private bool advCalTableCalButtonAction_Enabled = false;
        public bool AdvCalTableCalButtonAction_Enabled { get { return advCalTableCalButtonAction_Enabled; } set { advCalTableCalButtonAction_Enabled = value; } }

        /// <summary>
        /// BLUR starts at 5 and accepts any float.
        /// </summary>
        private float bLUR = 5;
        public float BLUR { get { return bLUR; } set { bLUR = value; } }

        /// <summary>
        /// The label starts with its own fixed text rather than being built from customCellUnits,
        /// which starts empty. Until CustomCellUnits is first set, the label and CustomCellUnits
        /// therefore disagree.
        /// </summary>
        private string cELL_UNITS_TEXT = "Units (lbf/in2)";
        public string CELL_UNITS_TEXT { get { return cELL_UNITS_TEXT; } }
        /// <summary>
        /// CELL_UNITS and SYS_UNITS hold a hex-formatted code as text and start on the same code.
        /// They are separate fields, and setting CustomCellUnits changes neither.
        /// </summary>
        private string cELL_UNITS = "0x0008";
        public string CELL_UNITS { get { return cELL_UNITS; } set { cELL_UNITS = value; } }
        private string sYS_UNITS = "0x0008";
        public string SYS_UNITS { get { return sYS_UNITS; } set { sYS_UNITS = value; } }


        /// <summary>
        /// Each selection starts on a fixed index read at construction. The list behind it must
        /// hold at least index plus one items, for example seven for ConControllerNR[6], or
        /// construction fails with an out-of-range exception.
        /// </summary>
        ComboBoxListItem cON_SERIALPORT_SELECTED = DataGridHelper.ConSerialPortNR[0];
        public ComboBoxListItem CON_SERIALPORT_SELECTED { get { return cON_SERIALPORT_SELECTED; } set { cON_SERIALPORT_SELECTED = value; } }
        ComboBoxListItem cON_BAUDRATE_SELECTED = DataGridHelper.ConBaudrateNR[3];
        public ComboBoxListItem CON_BAUDRATE_SELECTED { get { return cON_BAUDRATE_SELECTED; } set { cON_BAUDRATE_SELECTED = value; } }
        ComboBoxListItem iNFO_FORMAT_SELECTED = DataGridHelper.ConInfoFormatNR[0];
        public ComboBoxListItem INFO_FORMAT_SELECTED { get { return iNFO_FORMAT_SELECTED; } set { iNFO_FORMAT_SELECTED = value; } }
        /// <summary>
        /// Both calibration info formats start on the first item of ComboAdvCalInfoFormatNR. They
        /// are separate fields, so setting one leaves the other where it was.
        /// </summary>
        ComboBoxListItem cAL_INFO_FORMAT_SELECTED = DataGridHelper.ComboAdvCalInfoFormatNR[0];
        public ComboBoxListItem CAL_INFO_FORMAT_SELECTED { get { return cAL_INFO_FORMAT_SELECTED; } set { cAL_INFO_FORMAT_SELECTED = value; } }
        ComboBoxListItem aDV_CAL_INFO_FORMAT_SELECTED = DataGridHelper.ComboAdvCalInfoFormatNR[0];
        public ComboBoxListItem ADV_CAL_INFO_FORMAT_SELECTED { get { return aDV_CAL_INFO_FORMAT_SELECTED; } set { aDV_CAL_INFO_FORMAT_SELECTED = value; } }
        ComboBoxListItem cON_CONTROLLER_SELECTED = DataGridHelper.ConControllerNR[6];
        public ComboBoxListItem CON_CONTROLLER_SELECTED { get { return cON_CONTROLLER_SELECTED; } set { cON_CONTROLLER_SELECTED = value; } }
        ComboBoxListItem cON_IDTYPE_SELECTED = DataGridHelper.ConIDTypeNR[0];
        public ComboBoxListItem CON_IDTYPE_SELECTED { get { return cON_IDTYPE_SELECTED; } set { cON_IDTYPE_SELECTED = value; } }
        ComboBoxListItem mEAS_RATE_SELECTED = DataGridHelper.ComboMeasurementRateNR[2];
        public ComboBoxListItem MEAS_RATE_SELECTED { get { return mEAS_RATE_SELECTED; } set { mEAS_RATE_SELECTED = value; } }
        ComboBoxListItem aDV_CAL_UNITS_SELECTED = DataGridHelper.ComboUnitsNR[0];
        public ComboBoxListItem ADV_CAL_UNITS_SELECTED { get { return aDV_CAL_UNITS_SELECTED; } set { aDV_CAL_UNITS_SELECTED = value; } }
        ComboBoxListItem tEMP_POINTS_SELECTED = DataGridHelper.ComboSetTempPointsNR[0];
        public ComboBoxListItem TEMP_POINTS_SELECTED { get { return tEMP_POINTS_SELECTED; } set { tEMP_POINTS_SELECTED = value; } }
        ComboBoxListItem cONV_UNITS_SELECTED = DataGridHelper.ComboConvUnitsNR[0];
        public ComboBoxListItem CONV_UNITS_SELECTED { get { return cONV_UNITS_SELECTED; } set { cONV_UNITS_SELECTED = value; } }
        ComboBoxListItem cAN_BITRATES_SELECTED = DataGridHelper.ComboCANBitratesNR[3];
        public ComboBoxListItem CAN_BITRATES_SELECTED { get { return cAN_BITRATES_SELECTED; } set { cAN_BITRATES_SELECTED = value; } }
        /// <summary>
        /// BAUD and STN start at 0 and are separate from CON_BAUDRATE_SELECTED. These accessors do
        /// not keep the number and the combo selection in step.
        /// </summary>
        int bAUD = 0;
        public int BAUD { get { return bAUD; } set { bAUD = value; } }
        int sTN = 0;
        public int STN { get { return sTN; } set { sTN = value; } }
        /// <summary>
        /// This starts on ComboCANBitratesNR[3], as CAN_BITRATES_SELECTED does until the
        /// constructor selects the same rate from CAN_BITRATES, the list its combo shows. Each
        /// property can later be pointed at a different item without affecting the other.
        /// </summary>
        ComboBoxListItem mANTRABUS_BITRATES_SELECTED = DataGridHelper.ComboCANBitratesNR[3];
        public ComboBoxListItem MANTRABUS_BITRATES_SELECTED { get { return mANTRABUS_BITRATES_SELECTED; } set { mANTRABUS_BITRATES_SELECTED = value; } }

        #endregion

        #region Update Properties

        /// <summary>
        /// Each list field takes whatever its DataGridHelper member returns at construction.
        /// Assigning the property replaces only this view model's reference and leaves
        /// DataGridHelper unchanged.
        /// </summary>
        private ObservableCollection<ComboBoxListItem> cAN_MSG_PACKET_LENGTH = DataGridHelper.ConMessagePacketLengthNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_PACKET_LENGTH { get { return cAN_MSG_PACKET_LENGTH; } set { cAN_MSG_PACKET_LENGTH = value; } }
        
        private ObservableCollection<ComboBoxListItem> cAN_MSG_POSITION = DataGridHelper.ConMessagePositionNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_POSITION { get { return cAN_MSG_POSITION; } set { cAN_MSG_POSITION = value; } }
        
        private ObservableCollection<ComboBoxListItem> cAN_MSG_FORMAT = DataGridHelper.ConMessageFormatNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_FORMAT { get { return cAN_MSG_FORMAT; } set { cAN_MSG_FORMAT = value; } }
        
        private ObservableCollection<ComboBoxListItem> cAN_MSG_SUB_FORMAT = DataGridHelper.ConMessageSubFormatNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_SUB_FORMAT { get { return cAN_MSG_SUB_FORMAT; } set { cAN_MSG_SUB_FORMAT = value; } }
        
        private ObservableCollection<ComboBoxListItem> cAN_MSG_TRIGGER = DataGridHelper.ConMessageTriggerNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_TRIGGER { get { return cAN_MSG_TRIGGER; } set { cAN_MSG_TRIGGER = value; } }
        
        private ObservableCollection<ComboBoxListItem> cAN_MSG_STREAMING = DataGridHelper.ConMessageStreamingNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_STREAMING { get { return cAN_MSG_STREAMING; } set { cAN_MSG_STREAMING = value; } }
        
        /// <summary>
        /// The three message collections start new and empty for each instance.
        /// ObservableCollection raises CollectionChanged when items are added or removed, but
        /// replacing the collection through the setter only swaps the field. If these are bound to
        /// WPF controls, items must be changed on the UI thread.
        /// </summary>
        private ObservableCollection<CanOpenMessage> cANOPEN_MESSAGES = new ObservableCollection<CanOpenMessage>();
        public ObservableCollection<CanOpenMessage> CANOPEN_MESSAGES { get { return cANOPEN_MESSAGES; } set { cANOPEN_MESSAGES = value; } }
       
        private ObservableCollection<MantracanMessage> mANTRACAN_MESSAGES = new ObservableCollection<MantracanMessage>();        
        public ObservableCollection<MantracanMessage> MANTRACAN_MESSAGES { get { return mANTRACAN_MESSAGES; } set { mANTRACAN_MESSAGES = value; } }
       
        private ObservableCollection<TrafficMessage> tRAFFIC_MESSAGES = new ObservableCollection<TrafficMessage>();
        public ObservableCollection<TrafficMessage> TRAFFIC_MESSAGES { get { return tRAFFIC_MESSAGES; } set { tRAFFIC_MESSAGES = value; } }

        /// <summary>
        /// The message source list comes from DataGridHelper, like the other CAN message lists
        /// above, and the setter only swaps the reference.
        /// </summary>
        private ObservableCollection<ComboBoxListItem> cAN_MSG_SOURCE = DataGridHelper.ConMessageSourceNR;
        public ObservableCollection<ComboBoxListItem> CAN_MSG_SOURCE { get { return cAN_MSG_SOURCE; } set { cAN_MSG_SOURCE = value; } }

        /// <summary>
        /// This reads ComboConvUnitsNR, the same DataGridHelper member whose first item
        /// CONV_UNITS_SELECTED starts on.
        /// </summary>
        private ObservableCollection<ComboBoxListItem> uNIT_CONVERSION = DataGridHelper.ComboConvUnitsNR;
        public ObservableCollection<ComboBoxListItem> UNIT_CONVERSION { get { return uNIT_CONVERSION; } set { uNIT_CONVERSION = value; } }

        /// <summary>
        /// The logging rates list comes from DataGridHelper.LoggingRatesListItems when the instance
        /// is constructed. Assigning a new list changes only this property.
        /// </summary>
        private ObservableCollection<ComboBoxListItem> lOGGING_RATES_ITEMS = DataGridHelper.LoggingRatesListItems;
        public ObservableCollection<ComboBoxListItem> LOGGING_RATES_ITEMS { get { return lOGGING_RATES_ITEMS; } set { lOGGING_RATES_ITEMS = value; } }

        #endregion
        #endregion
    }
}
