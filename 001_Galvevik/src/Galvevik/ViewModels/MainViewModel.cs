/*
 * Holds the bindable state of the main view model: float readings and limits, integer identifiers
 * and status codes, boolean condition flags, display and calibration strings, and the brushes,
 * logos and texts the view is themed with. Each settable property wraps one private backing field.
 * Its setter compares the incoming value with the stored one and, only when they differ, stores it
 * and then calls OnPropertyChanged so that INotifyPropertyChanged listeners re-read it. Storing
 * before notifying matters, because a handler that reads the getter during the notification then
 * sees the new value. SYS_INFO and THEME_DROPDOWNSELECTED have getters only and raise nothing from
 * their own accessors.
 */
using Notifications.Wpf;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Media;

namespace Galvevik.ViewModels
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        #region member variables and properties of this viewmodel 
        /// <summary>
        /// The float setters use IEEE comparison in their != test. Writing 0 while -0 is stored
        /// counts as equal and raises nothing. A NaN never equals itself, so assigning NaN raises a
        /// notification on every write, even when NaN is already stored.
        /// </summary>
        public float FilterFlowLevel
        {
            get
            {
                return _FilterFlowLevel;
            }
            set
            {
                // Skipping equal values stops listeners from re-reading or redrawing when the same
                // value is written again. For example, writing 1.5 twice in a row gives one
                // notification, not two.
                if (_FilterFlowLevel != value)
                {
                    _FilterFlowLevel = value;
                    // The call runs after the store and only on a real change, so each write that
                    // alters the value yields exactly one notification for it.
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This state is held as a float, not a bool or an enum, so it is compared with float
        /// equality. A value produced by arithmetic can differ from a literal in its last bit and
        /// will still notify.
        /// </summary>
        public float FilterFlowState
        {
            get
            {
                return _FilterFlowState;
            }
            set
            {
                if (_FilterFlowState != value)
                {
                    _FilterFlowState = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The tare value is stored as written. Nothing in this setter subtracts it from
        /// MeasuredValue or any other reading, and none of those are recomputed when it changes.
        /// </summary>
        public float GlobalTareValue
        {
            get
            {
                return _GlobalTareValue;
            }
            set
            {
                if (_GlobalTareValue != value)
                {
                    _GlobalTareValue = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This colour is held as a string, not a brush. String != compares content ordinally, so a
        /// new string instance with the same characters raises nothing, while "Red" and "red"
        /// differ and notify. It is independent of the THEME_MESSAGE brushes below.
        /// </summary>
        public string MESSAGES_COLOR
        {
            get
            {
                return _MESSAGES_COLOR;
            }
            set
            {
                if (_MESSAGES_COLOR != value)
                {
                    _MESSAGES_COLOR = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// There is no null check here. Replacing a stored string with null notifies, but writing
        /// null over null does not, and null and the empty string count as different values.
        /// </summary>
        public string FIRMWARE_VERSION
        {
            get
            {
                return _FIRMWARE_VERSION;
            }
            set
            {
                if (_FIRMWARE_VERSION != value)
                {
                    _FIRMWARE_VERSION = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is plain int comparison, so any change of the number, even by one, notifies.
        /// Writing the same number again is silent.
        /// </summary>
        public int FLAG
        {
            get
            {
                return _FLAG;
            }
            set
            {
                if (_FLAG != value)
                {
                    _FLAG = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The whole int is the unit of comparison and storage. A writer that derives a new value
        /// from the current one must read the getter, compute, and write back the complete result.
        /// </summary>
        public int GlobalMask
        {
            get
            {
                return _GlobalMask;
            }
            set
            {
                if (_GlobalMask != value)
                {
                    _GlobalMask = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// A listener only hears about this value when the number changes. Writing the same count
        /// again raises nothing, so a source that must be seen on every update has to produce a
        /// differing value each time.
        /// </summary>
        public int HEARTBEAT
        {
            get
            {
                return _HEARTBEAT;
            }
            set
            {
                if (_HEARTBEAT != value)
                {
                    _HEARTBEAT = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// There is no range check, so zero or negative sizes are stored and notified like any
        /// other int.
        /// </summary>
        public int IDSIZE
        {
            get
            {
                return _IDSIZE;
            }
            set
            {
                if (_IDSIZE != value)
                {
                    _IDSIZE = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This is compared as a string by content. Assigning text identical to what is stored
        /// raises nothing, even if it comes from a fresh read.
        /// </summary>
        public string INFO_HOLDNET
        {
            get
            {
                return _INFO_HOLDNET;
            }
            set
            {
                if (_INFO_HOLDNET != value)
                {
                    _INFO_HOLDNET = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Boolean flags notify only on a true-to-false or false-to-true transition. Repeating the
        /// current state is silent.
        /// </summary>
        public bool IPSTAT
        {
            get
            {
                return _IPSTAT;
            }
            set
            {
                if (_IPSTAT != value)
                {
                    _IPSTAT = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Writing true twice raises one notification. Toggling it back and forth raises one per
        /// toggle.
        /// </summary>
        public bool IsHelpVisible
        {
            get
            {
                return _IsHelpVisible;
            }
            set
            {
                if (_IsHelpVisible != value)
                {
                    _IsHelpVisible = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This flag is independent of the other status flags. Nothing here sets or clears it
        /// alongside them.
        /// </summary>
        public bool LCINTEG
        {
            get
            {
                return _LCINTEG;
            }
            set
            {
                if (_LCINTEG != value)
                {
                    _LCINTEG = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is held as a double and compared with double equality. No clamp is applied, so
        /// values below 0 or above 1 are stored as given.
        /// </summary>
        public double MAIN_OPACITY
        {
            get
            {
                return _MAIN_OPACITY;
            }
            set
            {
                if (_MAIN_OPACITY != value)
                {
                    _MAIN_OPACITY = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The menu text pair is stored in two separate properties. Changing both raises two
        /// notifications, and a listener reacting to the first may read the new description with
        /// the old title, or the reverse.
        /// </summary>
        public string MenuDescription
        {
            get
            {
                return _MenuDescription;
            }
            set
            {
                if (_MenuDescription != value)
                {
                    _MenuDescription = value;
                    OnPropertyChanged();
                }
            }
        }
        public string MenuTitle
        {
            get
            {
                return _MenuTitle;
            }
            set
            {
                if (_MenuTitle != value)
                {
                    _MenuTitle = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The measured value is not rounded before comparison. Noise in the low digits therefore
        /// notifies on every tiny change, for example 12.301 followed by 12.302.
        /// </summary>
        public float MeasuredValue
        {
            get
            {
                return _MeasuredValue;
            }
            set
            {
                if (_MeasuredValue != value)
                {
                    _MeasuredValue = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// NODEIDH and NODEIDL are stored independently and notify one at a time. Nothing here
        /// combines them into a single value, and a reader between the two writes sees one new half
        /// and one old half.
        /// </summary>
        public int NODEIDH
        {
            get
            {
                return _NODEIDH;
            }
            set
            {
                if (_NODEIDH != value)
                {
                    _NODEIDH = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Writing only this half leaves NODEIDH untouched and raises a notification for NODEIDL
        /// alone.
        /// </summary>
        public int NODEIDL
        {
            get
            {
                return _NODEIDL;
            }
            set
            {
                if (_NODEIDL != value)
                {
                    _NODEIDL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The STOR properties are uint, so comparison and storage are unsigned. A caller holding a
        /// signed value must convert it before assigning, and a large value such as 4294967295 is
        /// stored as is.
        /// </summary>
        public uint STOR1
        {
            get
            {
                return _STOR1;
            }
            set
            {
                if (_STOR1 != value)
                {
                    _STOR1 = value;
                    OnPropertyChanged();
                }
            }
        }
        public uint STOR2
        {
            get
            {
                return _STOR2;
            }
            set
            {
                if (_STOR2 != value)
                {
                    _STOR2 = value;
                    OnPropertyChanged();
                }
            }
        }
        public uint STOR3
        {
            get
            {
                return _STOR3;
            }
            set
            {
                if (_STOR3 != value)
                {
                    _STOR3 = value;
                    OnPropertyChanged();
                }
            }
        }
        public uint STOR4
        {
            get
            {
                return _STOR4;
            }
            set
            {
                if (_STOR4 != value)
                {
                    _STOR4 = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// STOR1 to STOR9 each have their own field and notification. Updating several of them
        /// raises one notification per changed property, in the order they are written.
        /// </summary>
        public uint STOR5
        {
            get
            {
                return _STOR5;
            }
            set
            {
                if (_STOR5 != value)
                {
                    _STOR5 = value;
                    OnPropertyChanged();
                }
            }
        }
        public uint STOR6
        {
            get
            {
                return _STOR6;
            }
            set
            {
                if (_STOR6 != value)
                {
                    _STOR6 = value;
                    OnPropertyChanged();
                }
            }
        }
        public uint STOR7
        {
            get
            {
                return _STOR7;
            }
            set
            {
                if (_STOR7 != value)
                {
                    _STOR7 = value;
                    OnPropertyChanged();
                }
            }
        }
        public uint STOR8
        {
            get
            {
                return _STOR8;
            }
            set
            {
                if (_STOR8 != value)
                {
                    _STOR8 = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is the last of the unsigned group. Like the others, it notifies only when its own
        /// value changes.
        /// </summary>
        public uint STOR9
        {
            get
            {
                return _STOR9;
            }
            set
            {
                if (_STOR9 != value)
                {
                    _STOR9 = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is a plain flag with no tie to the value properties. Setting it does not alter or
        /// re-notify any reading.
        /// </summary>
        public bool OLDVAL
        {
            get
            {
                return _OLDVAL;
            }
            set
            {
                if (_OLDVAL != value)
                {
                    _OLDVAL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This flag is toggled independently. No setter here changes it in response to other
        /// properties.
        /// </summary>
        public bool SCALON
        {
            get
            {
                return _SCALON;
            }
            set
            {
                if (_SCALON != value)
                {
                    _SCALON = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// SERH, SERIAL_NUMBER and SERL are three separate ints. No setter derives SERIAL_NUMBER
        /// from SERH and SERL, or splits it into them, so keeping them consistent rests with
        /// whoever writes them.
        /// </summary>
        public int SERH
        {
            get
            {
                return _SERH;
            }
            set
            {
                if (_SERH != value)
                {
                    _SERH = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is stored as given with no range check. Changing SERH or SERL does not update it.
        /// </summary>
        public int SERIAL_NUMBER
        {
            get
            {
                return _SERIAL_NUMBER;
            }
            set
            {
                if (_SERIAL_NUMBER != value)
                {
                    _SERIAL_NUMBER = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Writing this notifies only for SERL. SERIAL_NUMBER keeps its previous value.
        /// </summary>
        public int SERL
        {
            get
            {
                return _SERL;
            }
            set
            {
                if (_SERL != value)
                {
                    _SERL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The gain is stored as given. Nothing here applies it to SensorRaw or recomputes any
        /// dependent value when it changes.
        /// </summary>
        public float SensorGain
        {
            get
            {
                return _SensorGain;
            }
            set
            {
                if (_SensorGain != value)
                {
                    _SensorGain = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// SMAX and SMIN are written independently, and nothing here checks that SMIN does not
        /// exceed SMAX. For example, setting SMIN to 10 while SMAX is 5 is accepted and notified.
        /// </summary>
        public float SMAX
        {
            get
            {
                return _SMAX;
            }
            set
            {
                if (_SMAX != value)
                {
                    _SMAX = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Either limit may be written first. Each notifies on its own, so a listener can observe a
        /// pair that is briefly inverted during an update.
        /// </summary>
        public float SMIN
        {
            get
            {
                return _SMIN;
            }
            set
            {
                if (_SMIN != value)
                {
                    _SMIN = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is stored as given and not applied to any other value here.
        /// </summary>
        public float SOFS
        {
            get
            {
                return _SOFS;
            }
            set
            {
                if (_SOFS != value)
                {
                    _SOFS = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This float is independent of SensorRaw, SensorGain and SOFS. None of those setters
        /// recompute it.
        /// </summary>
        public float SOUT
        {
            get
            {
                return _SOUT;
            }
            set
            {
                if (_SOUT != value)
                {
                    _SOUT = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is compared as an int with no range check, so any integer is accepted.
        /// </summary>
        public int SPHY
        {
            get
            {
                return _SPHY;
            }
            set
            {
                if (_SPHY != value)
                {
                    _SPHY = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// There is no clamp on the level. Negative or very large values are stored and notified
        /// unchanged.
        /// </summary>
        public int SpeedLevel
        {
            get
            {
                return _SpeedLevel;
            }
            set
            {
                if (_SpeedLevel != value)
                {
                    _SpeedLevel = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This flag notifies only when its state flips.
        /// </summary>
        public bool SPSTAT
        {
            get
            {
                return _SPSTAT;
            }
            set
            {
                if (_SPSTAT != value)
                {
                    _SPSTAT = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The raw reading and MeasuredValue are separate fields. Writing one never changes or
        /// notifies the other.
        /// </summary>
        public float SensorRaw
        {
            get
            {
                return _SensorRaw;
            }
            set
            {
                if (_SensorRaw != value)
                {
                    _SensorRaw = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The status code is stored as a whole int. Each distinct new code notifies once, and
        /// repeating the same code is silent.
        /// </summary>
        public int STAT
        {
            get
            {
                return _STAT;
            }
            set
            {
                if (_STAT != value)
                {
                    _STAT = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is stored as given. Nothing in this setter links it to MeasuredValue or to the tare
        /// value.
        /// </summary>
        public float SystemValue
        {
            get
            {
                return _SystemValue;
            }
            set
            {
                if (_SystemValue != value)
                {
                    _SystemValue = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The format strings are compared by content. Replacing one with an identical string
        /// raises nothing, so listeners are not re-run.
        /// </summary>
        public string SYS_ADVCAL_FORMAT
        {
            get
            {
                return _SYS_ADVCAL_FORMAT;
            }
            set
            {
                if (_SYS_ADVCAL_FORMAT != value)
                {
                    _SYS_ADVCAL_FORMAT = value;
                    OnPropertyChanged();
                }
            }
        }
        public string SYS_CAL_FORMAT
        {
            get
            {
                return _SYS_CAL_FORMAT;
            }
            set
            {
                if (_SYS_CAL_FORMAT != value)
                {
                    _SYS_CAL_FORMAT = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is getter-only: nothing here can assign it, and reading it returns whatever the
        /// backing field holds. A change made to that field directly raises no notification from
        /// this accessor, so bound views keep showing the old text until SYS_INFO is announced some
        /// other way.
        /// </summary>
        public string SYS_INFO
        {
            get
            {
                return _SYS_INFO;
            }
        }
        /// <summary>
        /// This is stored independently of SYS_INFO. Changing the format does not rebuild or
        /// re-notify SYS_INFO.
        /// </summary>
        public string SYS_INFO_FORMAT
        {
            get
            {
                return _SYS_INFO_FORMAT;
            }
            set
            {
                if (_SYS_INFO_FORMAT != value)
                {
                    _SYS_INFO_FORMAT = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// SYSOR and SYSUR are independent flags. Nothing here stops both from being true at once
        /// or clears one when the other is set.
        /// </summary>
        public bool SYSOR
        {
            get
            {
                return _SYSOR;
            }
            set
            {
                if (_SYSOR != value)
                {
                    _SYSOR = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool SYSUR
        {
            get
            {
                return _SYSUR;
            }
            set
            {
                if (_SYSUR != value)
                {
                    _SYSUR = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is a float, so fractional sizes such as 2.5 are accepted. No minimum is enforced,
        /// and zero or negative values are stored as well.
        /// </summary>
        public float SampleSize
        {
            get
            {
                return _SampleSize;
            }
            set
            {
                if (_SampleSize != value)
                {
                    _SampleSize = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Setting the temperature does not update TEMPOR or TEMPUR. Each of those flags changes
        /// only when written itself.
        /// </summary>
        public float TEMP
        {
            get
            {
                return _TEMP;
            }
            set
            {
                if (_TEMP != value)
                {
                    _TEMP = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool TEMPOR
        {
            get
            {
                return _TEMPOR;
            }
            set
            {
                if (_TEMPOR != value)
                {
                    _TEMPOR = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is independent of TEMPOR and TEMP. Both flags may be true together, since nothing
        /// here prevents it.
        /// </summary>
        public bool TEMPUR
        {
            get
            {
                return _TEMPUR;
            }
            set
            {
                if (_TEMPUR != value)
                {
                    _TEMPUR = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is compared as a string by content and stored as given, with no null check.
        /// </summary>
        public string THEME_APPVER
        {
            get
            {
                return _THEME_APPVER;
            }
            set
            {
                if (_THEME_APPVER != value)
                {
                    _THEME_APPVER = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// SolidColorBrush has no equality operator of its own, so != here compares references. A
        /// new brush with the same colour still notifies. Changing the Color of the stored brush
        /// instance bypasses this setter, so no notification comes from here for it.
        /// </summary>
        public SolidColorBrush THEME_BORDERDISABLED
        {
            get
            {
                return _THEME_BORDERDISABLED;
            }
            set
            {
                if (_THEME_BORDERDISABLED != value)
                {
                    _THEME_BORDERDISABLED = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BORDERFOCUS
        {
            get
            {
                return _THEME_BORDERFOCUS;
            }
            set
            {
                if (_THEME_BORDERFOCUS != value)
                {
                    _THEME_BORDERFOCUS = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BORDERNORMAL
        {
            get
            {
                return _THEME_BORDERNORMAL;
            }
            set
            {
                if (_THEME_BORDERNORMAL != value)
                {
                    _THEME_BORDERNORMAL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The button background brushes form one set per interaction state. Each is a separate
        /// property, so replacing a whole theme raises one notification per brush whose reference
        /// changes.
        /// </summary>
        public SolidColorBrush THEME_BUTTONBACKDISABLED
        {
            get
            {
                return _THEME_BUTTONBACKDISABLED;
            }
            set
            {
                if (_THEME_BUTTONBACKDISABLED != value)
                {
                    _THEME_BUTTONBACKDISABLED = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONBACKDOWN
        {
            get
            {
                return _THEME_BUTTONBACKDOWN;
            }
            set
            {
                if (_THEME_BUTTONBACKDOWN != value)
                {
                    _THEME_BUTTONBACKDOWN = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONBACKFOCUS
        {
            get
            {
                return _THEME_BUTTONBACKFOCUS;
            }
            set
            {
                if (_THEME_BUTTONBACKFOCUS != value)
                {
                    _THEME_BUTTONBACKFOCUS = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONBACKHOVER
        {
            get
            {
                return _THEME_BUTTONBACKHOVER;
            }
            set
            {
                if (_THEME_BUTTONBACKHOVER != value)
                {
                    _THEME_BUTTONBACKHOVER = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONBACKNORMAL
        {
            get
            {
                return _THEME_BUTTONBACKNORMAL;
            }
            set
            {
                if (_THEME_BUTTONBACKNORMAL != value)
                {
                    _THEME_BUTTONBACKNORMAL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The foreground brushes mirror the background set. A brush object shared by several
        /// properties is stored by reference in each of them.
        /// </summary>
        public SolidColorBrush THEME_BUTTONFOREDISABLED
        {
            get
            {
                return _THEME_BUTTONFOREDISABLED;
            }
            set
            {
                if (_THEME_BUTTONFOREDISABLED != value)
                {
                    _THEME_BUTTONFOREDISABLED = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONFOREDOWN
        {
            get
            {
                return _THEME_BUTTONFOREDOWN;
            }
            set
            {
                if (_THEME_BUTTONFOREDOWN != value)
                {
                    _THEME_BUTTONFOREDOWN = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONFOREHOVER
        {
            get
            {
                return _THEME_BUTTONFOREHOVER;
            }
            set
            {
                if (_THEME_BUTTONFOREHOVER != value)
                {
                    _THEME_BUTTONFOREHOVER = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_BUTTONFORENORMAL
        {
            get
            {
                return _THEME_BUTTONFORENORMAL;
            }
            set
            {
                if (_THEME_BUTTONFORENORMAL != value)
                {
                    _THEME_BUTTONFORENORMAL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The chart brushes follow the same reference comparison. Writing back the instance
        /// already stored is silent.
        /// </summary>
        public SolidColorBrush THEME_CHARTAXISES
        {
            get
            {
                return _THEME_CHARTAXISES;
            }
            set
            {
                if (_THEME_CHARTAXISES != value)
                {
                    _THEME_CHARTAXISES = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTBACK
        {
            get
            {
                return _THEME_CHARTBACK;
            }
            set
            {
                if (_THEME_CHARTBACK != value)
                {
                    _THEME_CHARTBACK = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTGRAPH
        {
            get
            {
                return _THEME_CHARTGRAPH;
            }
            set
            {
                if (_THEME_CHARTGRAPH != value)
                {
                    _THEME_CHARTGRAPH = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTGRAPHGRID
        {
            get
            {
                return _THEME_CHARTGRAPHGRID;
            }
            set
            {
                if (_THEME_CHARTGRAPHGRID != value)
                {
                    _THEME_CHARTGRAPHGRID = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTRECTANGLE
        {
            get
            {
                return _THEME_CHARTRECTANGLE;
            }
            set
            {
                if (_THEME_CHARTRECTANGLE != value)
                {
                    _THEME_CHARTRECTANGLE = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTTIME
        {
            get
            {
                return _THEME_CHARTTIME;
            }
            set
            {
                if (_THEME_CHARTTIME != value)
                {
                    _THEME_CHARTTIME = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTTITLE
        {
            get
            {
                return _THEME_CHARTTITLE;
            }
            set
            {
                if (_THEME_CHARTTITLE != value)
                {
                    _THEME_CHARTTITLE = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHARTVALUE
        {
            get
            {
                return _THEME_CHARTVALUE;
            }
            set
            {
                if (_THEME_CHARTVALUE != value)
                {
                    _THEME_CHARTVALUE = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The THEME_CHILD brushes are three independent properties with no link to one another.
        /// </summary>
        public SolidColorBrush THEME_CHILD1
        {
            get
            {
                return _THEME_CHILD1;
            }
            set
            {
                if (_THEME_CHILD1 != value)
                {
                    _THEME_CHILD1 = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHILD2
        {
            get
            {
                return _THEME_CHILD2;
            }
            set
            {
                if (_THEME_CHILD2 != value)
                {
                    _THEME_CHILD2 = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_CHILD3
        {
            get
            {
                return _THEME_CHILD3;
            }
            set
            {
                if (_THEME_CHILD3 != value)
                {
                    _THEME_CHILD3 = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is compared by content, and no null or empty check is made before storing.
        /// </summary>
        public string THEME_COMPANY
        {
            get
            {
                return _THEME_COMPANY;
            }
            set
            {
                if (_THEME_COMPANY != value)
                {
                    _THEME_COMPANY = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The direction flag and the correction factor are only stored and notified here. No
        /// reading in this class is recomputed when either one changes.
        /// </summary>
        public bool THEME_CORRECTIONDIRECTION
        {
            get
            {
                return _THEME_CORRECTIONDIRECTION;
            }
            set
            {
                if (_THEME_CORRECTIONDIRECTION != value)
                {
                    _THEME_CORRECTIONDIRECTION = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// A factor of zero, a negative factor or NaN is accepted unchanged. NaN notifies on every
        /// write, because it never compares equal.
        /// </summary>
        public float THEME_CORRECTIONFACTOR
        {
            get
            {
                return _THEME_CORRECTIONFACTOR;
            }
            set
            {
                if (_THEME_CORRECTIONFACTOR != value)
                {
                    _THEME_CORRECTIONFACTOR = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// DateTime != compares ticks only and ignores Kind. Assigning the same instant with a
        /// different Kind, such as Utc instead of Local with equal ticks, raises nothing and leaves
        /// the old Kind stored.
        /// </summary>
        public DateTime THEME_DATE
        {
            get
            {
                return _THEME_DATE;
            }
            set
            {
                if (_THEME_DATE != value)
                {
                    _THEME_DATE = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is getter-only and returns a Color struct by value. A caller that changes the
        /// channels of the returned copy alters nothing stored, and nothing here raises a
        /// notification for it.
        /// </summary>
        public Color THEME_DROPDOWNSELECTED
        {
            get
            {
                return _THEME_DROPDOWNSELECTED;
            }
        }
        /// <summary>
        /// This is stored as given, with no format check on the text.
        /// </summary>
        public string THEME_EMAIL
        {
            get
            {
                return _THEME_EMAIL;
            }
            set
            {
                if (_THEME_EMAIL != value)
                {
                    _THEME_EMAIL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The field brushes repeat the background and foreground state pattern of the button
        /// brushes, each compared by reference.
        /// </summary>
        public SolidColorBrush THEME_FIELDBACKDISABLED
        {
            get
            {
                return _THEME_FIELDBACKDISABLED;
            }
            set
            {
                if (_THEME_FIELDBACKDISABLED != value)
                {
                    _THEME_FIELDBACKDISABLED = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDBACKDOWN
        {
            get
            {
                return _THEME_FIELDBACKDOWN;
            }
            set
            {
                if (_THEME_FIELDBACKDOWN != value)
                {
                    _THEME_FIELDBACKDOWN = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDBACKHOVER
        {
            get
            {
                return _THEME_FIELDBACKHOVER;
            }
            set
            {
                if (_THEME_FIELDBACKHOVER != value)
                {
                    _THEME_FIELDBACKHOVER = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDBACKNORMAL
        {
            get
            {
                return _THEME_FIELDBACKNORMAL;
            }
            set
            {
                if (_THEME_FIELDBACKNORMAL != value)
                {
                    _THEME_FIELDBACKNORMAL = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDFOREDISABLED
        {
            get
            {
                return _THEME_FIELDFOREDISABLED;
            }
            set
            {
                if (_THEME_FIELDFOREDISABLED != value)
                {
                    _THEME_FIELDFOREDISABLED = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDFOREDOWN
        {
            get
            {
                return _THEME_FIELDFOREDOWN;
            }
            set
            {
                if (_THEME_FIELDFOREDOWN != value)
                {
                    _THEME_FIELDFOREDOWN = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDFOREHOVER
        {
            get
            {
                return _THEME_FIELDFOREHOVER;
            }
            set
            {
                if (_THEME_FIELDFOREHOVER != value)
                {
                    _THEME_FIELDFOREHOVER = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FIELDFORENORMAL
        {
            get
            {
                return _THEME_FIELDFORENORMAL;
            }
            set
            {
                if (_THEME_FIELDFORENORMAL != value)
                {
                    _THEME_FIELDFORENORMAL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The form brushes are independent of the field and button sets. Changing one does not
        /// update the others.
        /// </summary>
        public SolidColorBrush THEME_FORMBACK
        {
            get
            {
                return _THEME_FORMBACK;
            }
            set
            {
                if (_THEME_FORMBACK != value)
                {
                    _THEME_FORMBACK = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FORMDISPLAYBACK
        {
            get
            {
                return _THEME_FORMDISPLAYBACK;
            }
            set
            {
                if (_THEME_FORMDISPLAYBACK != value)
                {
                    _THEME_FORMDISPLAYBACK = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_FORMTEXT
        {
            get
            {
                return _THEME_FORMTEXT;
            }
            set
            {
                if (_THEME_FORMTEXT != value)
                {
                    _THEME_FORMTEXT = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_HEADERS
        {
            get
            {
                return _THEME_HEADERS;
            }
            set
            {
                if (_THEME_HEADERS != value)
                {
                    _THEME_HEADERS = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The help brushes are separate from IsHelpVisible, so toggling visibility does not
        /// re-notify them.
        /// </summary>
        public SolidColorBrush THEME_HELPBACK
        {
            get
            {
                return _THEME_HELPBACK;
            }
            set
            {
                if (_THEME_HELPBACK != value)
                {
                    _THEME_HELPBACK = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_HELPFORE
        {
            get
            {
                return _THEME_HELPFORE;
            }
            set
            {
                if (_THEME_HELPFORE != value)
                {
                    _THEME_HELPFORE = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The LCD brushes are stored by reference. Sharing one brush between several properties
        /// means a later change to that brush's colour affects all of them without any notification
        /// from here.
        /// </summary>
        public SolidColorBrush THEME_LCDBACK
        {
            get
            {
                return _THEME_LCDBACK;
            }
            set
            {
                if (_THEME_LCDBACK != value)
                {
                    _THEME_LCDBACK = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_LCDFORE
        {
            get
            {
                return _THEME_LCDFORE;
            }
            set
            {
                if (_THEME_LCDFORE != value)
                {
                    _THEME_LCDFORE = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_LCDINACTIVE
        {
            get
            {
                return _THEME_LCDINACTIVE;
            }
            set
            {
                if (_THEME_LCDINACTIVE != value)
                {
                    _THEME_LCDINACTIVE = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This uses the same reference comparison as the other brushes, and null is stored and
        /// notified like any other value.
        /// </summary>
        public SolidColorBrush THEME_LIVE
        {
            get
            {
                return _THEME_LIVE;
            }
            set
            {
                if (_THEME_LIVE != value)
                {
                    _THEME_LIVE = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// ImageSource is compared by reference. Loading the same picture again into a new object
        /// notifies, while reassigning the stored object is silent.
        /// </summary>
        public ImageSource THEME_LOGO
        {
            get
            {
                return _THEME_LOGO;
            }
            set
            {
                if (_THEME_LOGO != value)
                {
                    _THEME_LOGO = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The custom logo is held apart from THEME_LOGO. Setting one never changes or notifies the
        /// other.
        /// </summary>
        public ImageSource THEME_LOGOCUSTOM
        {
            get
            {
                return _THEME_LOGOCUSTOM;
            }
            set
            {
                if (_THEME_LOGOCUSTOM != value)
                {
                    _THEME_LOGOCUSTOM = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The small logo is independent of the two other logos.
        /// </summary>
        public ImageSource THEME_LOGOSMALL
        {
            get
            {
                return _THEME_LOGOSMALL;
            }
            set
            {
                if (_THEME_LOGOSMALL != value)
                {
                    _THEME_LOGOSMALL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is compared by content. Trailing spaces make a different value and will notify.
        /// </summary>
        public string THEME_LONGNAME
        {
            get
            {
                return _THEME_LONGNAME;
            }
            set
            {
                if (_THEME_LONGNAME != value)
                {
                    _THEME_LONGNAME = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The menu brushes are compared by reference, like the other theme brushes.
        /// </summary>
        public SolidColorBrush THEME_MENUDISABLED
        {
            get
            {
                return _THEME_MENUDISABLED;
            }
            set
            {
                if (_THEME_MENUDISABLED != value)
                {
                    _THEME_MENUDISABLED = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_MENUDOWN
        {
            get
            {
                return _THEME_MENUDOWN;
            }
            set
            {
                if (_THEME_MENUDOWN != value)
                {
                    _THEME_MENUDOWN = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_MENUFORE
        {
            get
            {
                return _THEME_MENUFORE;
            }
            set
            {
                if (_THEME_MENUFORE != value)
                {
                    _THEME_MENUFORE = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_MENUHOVER
        {
            get
            {
                return _THEME_MENUHOVER;
            }
            set
            {
                if (_THEME_MENUHOVER != value)
                {
                    _THEME_MENUHOVER = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The message brushes are separate from the MESSAGES_COLOR string. Changing one does not
        /// change or notify the other.
        /// </summary>
        public SolidColorBrush THEME_MESSAGEEMERGENCY
        {
            get
            {
                return _THEME_MESSAGEEMERGENCY;
            }
            set
            {
                if (_THEME_MESSAGEEMERGENCY != value)
                {
                    _THEME_MESSAGEEMERGENCY = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_MESSAGEHEARTBEAT
        {
            get
            {
                return _THEME_MESSAGEHEARTBEAT;
            }
            set
            {
                if (_THEME_MESSAGEHEARTBEAT != value)
                {
                    _THEME_MESSAGEHEARTBEAT = value;
                    OnPropertyChanged();
                }
            }
        }
        public SolidColorBrush THEME_MESSAGEHEX
        {
            get
            {
                return _THEME_MESSAGEHEX;
            }
            set
            {
                if (_THEME_MESSAGEHEX != value)
                {
                    _THEME_MESSAGEHEX = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Writing back the brush instance already stored raises nothing.
        /// </summary>
        public SolidColorBrush THEME_MESSAGENORMAL
        {
            get
            {
                return _THEME_MESSAGENORMAL;
            }
            set
            {
                if (_THEME_MESSAGENORMAL != value)
                {
                    _THEME_MESSAGENORMAL = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This flag is only stored and notified here. No theme brush in this class is swapped when
        /// it changes.
        /// </summary>
        public bool THEME_MODE
        {
            get
            {
                return _THEME_MODE;
            }
            set
            {
                if (_THEME_MODE != value)
                {
                    _THEME_MODE = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This is the last theme string. It is compared by content and stored as given.
        /// </summary>
        public string THEME_MODELA
        {
            get
            {
                return _THEME_MODELA;
            }
            set
            {
                if (_THEME_MODELA != value)
                {
                    _THEME_MODELA = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion
    }
}
