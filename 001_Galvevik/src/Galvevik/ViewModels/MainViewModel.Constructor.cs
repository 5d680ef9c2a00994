/*
 * Builds the main view model's starting state in one constructor: it reads the current culture's
 * number separators, fills the ObservableCollection lists that the option pickers bind to, picks
 * default selections by position in those lists, loads unit records from the units file, wraps the
 * view model's action methods in DelegateCommand objects and finally stores the window. Most lists
 * pair an integer Value with a Text label, and many of those labels come from
 * ResourceLoader.LookupString. Order matters in a few places: PopulateRates runs before Rates is
 * indexed, and each list is filled before an item is taken from it as the default.
 */
using Compression;
using static Galvevik.Helpers.MiscModule;
using Obtador.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace Galvevik.ViewModels
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Takes the window as the base Window type but later casts it to Window1. Every collection
        /// and command is created before that cast, so a wrong window type only fails at the very
        /// end, after all other setup has run.
        /// </summary>
        public MainViewModel(Window mainWindow)
        {
            ApplicationFamilyName = "DSC Toolkit";

            // Obtain the current culture.
            var culture = System.Globalization.CultureInfo.CurrentCulture;

            // Both separators follow CultureInfo.CurrentCulture at construction time. For example,
            // en-US gives "." as the decimal separator and "," as the group separator, while de-DE
            // gives "," and ".". A later change of culture does not update these two properties.
            NumberCommaSeparator = culture.NumberFormat.NumberDecimalSeparator;
            NumberGroupSeparator = culture.NumberFormat.NumberGroupSeparator;

            //create collection for can bitrate combobox
            CAN_BITRATES = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "20k"),
                new ComboBoxListItem(Value: 1, Text: "62.5k"),
                new ComboBoxListItem(Value: 2, Text: "125k"),
                new ComboBoxListItem(Value: 3, Text: "250k"),
                new ComboBoxListItem(Value: 4, Text: "500k"),
                new ComboBoxListItem(Value: 5, Text: "800k"),
                new ComboBoxListItem(Value: 6, Text: "1M"),
                new ComboBoxListItem(Value: 7, Text: "2M"),
            };

            // The first eight entries match CAN_BITRATES exactly, Values 0 to 7. Then 360k and
            // 720k are added as Values 8 and 9. The list is therefore not in rate order, but each
            // item's index still equals its Value.
            MANTRABUS_BITRATES = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "20k"),
                new ComboBoxListItem(Value: 1, Text: "62.5k"),
                new ComboBoxListItem(Value: 2, Text: "125k"),
                new ComboBoxListItem(Value: 3, Text: "250k"),
                new ComboBoxListItem(Value: 4, Text: "500k"),
                new ComboBoxListItem(Value: 5, Text: "800k"),
                new ComboBoxListItem(Value: 6, Text: "1M"),
                new ComboBoxListItem(Value: 7, Text: "2M"),
                new ComboBoxListItem(Value: 8, Text: "360k"),
                new ComboBoxListItem(Value: 9, Text: "720k"),
            };

            // Value 0 is Standard and Value 1 is Extended, so the index of the selected item and
            // its Value are the same.
            CAN_IDTYPES = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "Standard"),
                new ComboBoxListItem(Value: 1, Text: "Extended"),
            };

            // This shared list holds 28 items. Unlike most lists here, both Value and Text are
            // strings from ResourceLoader rather than integer codes, so code reading the selected
            // Value for these pickers gets a string.
            List<ComboBoxListItem> infoFormat = new List<ComboBoxListItem>
            {
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14259), Text = ResourceLoader.LookupString(14264) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14147), Text = ResourceLoader.LookupString(14162) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14178), Text = ResourceLoader.LookupString(14192) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14202), Text = ResourceLoader.LookupString(14083) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14084), Text = ResourceLoader.LookupString(14092) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14102), Text = ResourceLoader.LookupString(14111) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14118), Text = ResourceLoader.LookupString(14124) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14132), Text = ResourceLoader.LookupString(14142) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14018), Text = ResourceLoader.LookupString(14021) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14039), Text = ResourceLoader.LookupString(14058) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(14065), Text = ResourceLoader.LookupString(14078) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13962), Text = ResourceLoader.LookupString(13973) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13990), Text = ResourceLoader.LookupString(14006) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13888), Text = ResourceLoader.LookupString(13900) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13914), Text = ResourceLoader.LookupString(13927) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13938), Text = ResourceLoader.LookupString(13948) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13835), Text = ResourceLoader.LookupString(13845) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13857), Text = ResourceLoader.LookupString(13872) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(13885), Text = ResourceLoader.LookupString(12750) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12757), Text = ResourceLoader.LookupString(12775) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12787), Text = ResourceLoader.LookupString(12674) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12687), Text = ResourceLoader.LookupString(12703) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12713), Text = ResourceLoader.LookupString(12731) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12615), Text = ResourceLoader.LookupString(12621) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12629), Text = ResourceLoader.LookupString(12647) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12656), Text = ResourceLoader.LookupString(12546) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12559), Text = ResourceLoader.LookupString(12579) },
                new ComboBoxListItem { Value = ResourceLoader.LookupString(12596), Text = ResourceLoader.LookupString(12489) },
            };

            // Each ObservableCollection copies the items of infoFormat into its own list. Adding
            // or removing an item in one of the three does not affect the others. The
            // ComboBoxListItem objects themselves are shared, though, so changing a property on an
            // item shows up in all three lists.
            INFO_FORMAT = new ObservableCollection<ComboBoxListItem>(infoFormat);
            CAL_INFO_FORMAT = new ObservableCollection<ComboBoxListItem>(infoFormat);
            ADV_CAL_INFO_FORMAT = new ObservableCollection<ComboBoxListItem>(infoFormat);

            // Rates is indexed with RATE further down to set MEAS_RATE_SELECTED. This call must
            // stay above that line so that PopulateRates has already run when Rates is read.
            PopulateRates(false);

            // The Values skip 1: they run 0, 2, 3, 4, 5. Index and Value therefore differ from the
            // second item on. For example, TEMP_POINTS[1] is "Cali" with Value 2, so look items up
            // by Value, not by position.
            TEMP_POINTS = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "Min"),
                new ComboBoxListItem(Value: 2, Text: "Cali"),
                new ComboBoxListItem(Value: 3, Text: "T1"),
                new ComboBoxListItem(Value: 4, Text: "T2"),
                new ComboBoxListItem(Value: 5, Text: ResourceLoader.LookupString(12435))
            };

            // The Values run from 0 to 8 with no gaps. Item 0's label comes from the same resource
            // id, 14264, as the first Text in infoFormat.
            CAN_MSG_PACKET_LENGTH = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(14264)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(12470)),
                new ComboBoxListItem(Value: 2, Text: "Cali"),
                new ComboBoxListItem(Value: 3, Text: "T1"),
                new ComboBoxListItem(Value: 4, Text: "T2"),
                new ComboBoxListItem(Value: 5, Text: ResourceLoader.LookupString(12435)),
                new ComboBoxListItem(Value: 6, Text: "Group"),
                new ComboBoxListItem(Value: 7, Text: "Address"),
                new ComboBoxListItem(Value: 8, Text: "Custom")
            };

            // This list is the same as CAN_MSG_PACKET_LENGTH without its Value 0 item, so it
            // starts at Value 1. Index i holds Value i + 1; for example, index 0 is Value 1.
            CAN_MSG_POSITION = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(12470)),
                new ComboBoxListItem(Value: 2, Text: "Cali"),
                new ComboBoxListItem(Value: 3, Text: "T1"),
                new ComboBoxListItem(Value: 4, Text: "T2"),
                new ComboBoxListItem(Value: 5, Text: ResourceLoader.LookupString(12435)),
                new ComboBoxListItem(Value: 6, Text: "Group"),
                new ComboBoxListItem(Value: 7, Text: "Address"),
                new ComboBoxListItem(Value: 8, Text: "Custom")
            };

            // There are ten items with Values 0 to 9. Value 5's label comes from resource 13070,
            // not the 12435 used at Value 5 in the neighbouring lists.
            CAN_MSG_FORMAT = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(13222)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(13232)),
                new ComboBoxListItem(Value: 2, Text: "Cali"),
                new ComboBoxListItem(Value: 3, Text: "T1"),
                new ComboBoxListItem(Value: 4, Text: "T2"),
                new ComboBoxListItem(Value: 5, Text: ResourceLoader.LookupString(13070)),
                new ComboBoxListItem(Value: 6, Text: "Group"),
                new ComboBoxListItem(Value: 7, Text: "Address"),
                new ComboBoxListItem(Value: 8, Text: "Custom"),
                new ComboBoxListItem(Value: 9, Text: "Exception"),
            };

            // Only four items, Values 0 to 3. Index equals Value.
            CAN_MSG_SUB_FORMAT = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(12947)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(12956)),
                new ComboBoxListItem(Value: 2, Text: "Cali"),
                new ComboBoxListItem(Value: 3, Text: "T1")
            };

            // Values 0 to 2 in order: Timed, None, Cancel.
            CAN_MSG_TRIGGER = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "Timed"),
                new ComboBoxListItem(Value: 1, Text: "None"),
                new ComboBoxListItem(Value: 2, Text: "Cancel")
            };

            // Values 0 and 1 have resource labels and Value 2 is "Off". The list must be filled
            // before the next line picks its first item.
            CAN_MSG_STREAMING = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(12830)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(12861)),
                new ComboBoxListItem(Value: 2, Text: "Off")
            };
            // The default is taken by position: index 0 is the item with Value 0. Putting another
            // item first would change the default.
            CAN_MSG_STREAMING_SELECTED = CAN_MSG_STREAMING[0];

            // Three transmission types with Values 0 to 2, in the order written.
            CANOPEN_TRANSMISSION_TYPES = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "synchronous acyclic"),
                new ComboBoxListItem(Value: 1, Text: "synchronous cyclic"),
                new ComboBoxListItem(Value: 2, Text: "asynchronous profile specific")
            };

            // Value 1 uses the same resource id, 15625, as Value 1 in COMBO_DS485_SET2_FUNCTION.
            // Only Value 0's label differs between the two lists.
            COMBO_DS485_SET1_FUNCTION = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(15721)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(15625)),
                new ComboBoxListItem(Value: 2, Text: "None"),
                new ComboBoxListItem(Value: 3, Text: "Cali"),
                new ComboBoxListItem(Value: 4, Text: "T1"),
            };

            // The items match COMBO_DS485_SET1_FUNCTION except Value 0, whose label comes from
            // 15608 instead of 15721. Both lists are separate instances with their own item
            // objects.
            COMBO_DS485_SET2_FUNCTION = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(15608)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(15625)),
                new ComboBoxListItem(Value: 2, Text: "None"),
                new ComboBoxListItem(Value: 3, Text: "Cali"),
                new ComboBoxListItem(Value: 4, Text: "T1"),
            };

            // Six items, Values 0 to 5. This list has a "T2" item at Value 5, which the two SET
            // lists above do not.
            COMBO_DS485_RESULT_FUNCTION = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(15543)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(15447)),
                new ComboBoxListItem(Value: 2, Text: "None"),
                new ComboBoxListItem(Value: 3, Text: "Cali"),
                new ComboBoxListItem(Value: 4, Text: "T1"),
                new ComboBoxListItem(Value: 5, Text: "T2"),
            };

            // Values 0 and 1 reuse resource ids 14111 and 12546, which also appear as Text ids in
            // infoFormat.
            COMBO_DS485_DP = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(14111)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(12546)),
                new ComboBoxListItem(Value: 2, Text: "None"),
                new ComboBoxListItem(Value: 3, Text: "Cali"),
                new ComboBoxListItem(Value: 4, Text: "T1"),
                new ComboBoxListItem(Value: 5, Text: "T2")
            };

            // Six items, Values 0 to 5, with resource labels only for Values 0 and 1.
            COMBO_DS485_FUNC = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: ResourceLoader.LookupString(15423)),
                new ComboBoxListItem(Value: 1, Text: ResourceLoader.LookupString(16325)),
                new ComboBoxListItem(Value: 2, Text: "None"),
                new ComboBoxListItem(Value: 3, Text: "Cali"),
                new ComboBoxListItem(Value: 4, Text: "T1"),
                new ComboBoxListItem(Value: 5, Text: "T2")
            };

            // The same ten rate entries as MANTRABUS_BITRATES, including 360k and 720k at Values 8
            // and 9. They are built as new objects, so this list is independent of that one.
            COMBO_DS485_B485 = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "20k"),
                new ComboBoxListItem(Value: 1, Text: "62.5k"),
                new ComboBoxListItem(Value: 2, Text: "125k"),
                new ComboBoxListItem(Value: 3, Text: "250k"),
                new ComboBoxListItem(Value: 4, Text: "500k"),
                new ComboBoxListItem(Value: 5, Text: "800k"),
                new ComboBoxListItem(Value: 6, Text: "1M"),
                new ComboBoxListItem(Value: 7, Text: "2M"),
                new ComboBoxListItem(Value: 8, Text: "360k"),
                new ComboBoxListItem(Value: 9, Text: "720k"),
            };

            // The same eight entries as CAN_BITRATES, Values 0 to 7, as a separate collection with
            // its own items.
            COMBO_DS485_BUSB = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 0, Text: "20k"),
                new ComboBoxListItem(Value: 1, Text: "62.5k"),
                new ComboBoxListItem(Value: 2, Text: "125k"),
                new ComboBoxListItem(Value: 3, Text: "250k"),
                new ComboBoxListItem(Value: 4, Text: "500k"),
                new ComboBoxListItem(Value: 5, Text: "800k"),
                new ComboBoxListItem(Value: 6, Text: "1M"),
                new ComboBoxListItem(Value: 7, Text: "2M"),
            };

            // Only the first item has a literal Value, 5. The others take their Values from
            // EmbeddedTables.GetInt, so those Values are not visible here, and the Hz text next to
            // each is only its label.
            LOGGING_RATES_ITEMS = new ObservableCollection<ComboBoxListItem>
            {
                new ComboBoxListItem(Value: 5, Text: ResourceLoader.LookupString(12435)),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(128), Text: "5.2Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(126), Text: "13.8Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(44), Text: "27.7Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(189), Text: "57.6Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(125), Text: "115Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(45), Text: "236Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(124), Text: "472Hz"),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(123), Text: "964Hz"),
            };

            // The default is chosen by position, not by Value. Index 5 is the sixth item, the one
            // labelled "115Hz". Inserting or removing an earlier item would silently move the
            // default to a different rate.
            LOGGING_RATES_SELECTED = LOGGING_RATES_ITEMS[5];

            // The records come from RecordLoader.ReadUnitsFile. The loop below uses
            // unit.Name.Length, so a record with a null Name would throw there, and a null list
            // would throw when foreach starts.
            List<ObjectRecord> units = RecordLoader.ReadUnitsFile();
            // The two fixed entries always come before any loaded unit. "Custom" uses Value -1 and
            // Resources.CaliSystem as its DisplayText. "Create New..." takes its Value from
            // EmbeddedTables.GetInt(6) and has an empty DisplayText.
            List<ComboBoxListItem> unitItems = new List<ComboBoxListItem>()
            {
                new ComboBoxListItem(Value: -1, Text: "Custom", DisplayText: Resources.CaliSystem),
                new ComboBoxListItem(Value: EmbeddedTables.GetInt(6), Text: "Create New...", DisplayText: string.Empty)
            };

            // Records are added in the order the file returns them. Duplicate names or ids are not
            // filtered out.
            foreach (ObjectRecord unit in units)
            {
                // Units with an empty Name are skipped, so they never appear in ADV_CAL_UNITS.
                if (unit.Name.Length > 0)
                {
                    // The Text is Name + " (" + Description + "), (" + Key + the string from
                    // resource 16127. For example, Name "kg", Description "kilogram" and Key "k1"
                    // give "kg (kilogram), (k1" followed by that string. DisplayText is just the
                    // Name, and Value is the record's UnitId.
                    unitItems.Add(new ComboBoxListItem(Value: unit.UnitId, Text: unit.Name + " (" + unit.Description + "), (" + unit.Key + ResourceLoader.LookupString(16127), DisplayText: unit.Name));
                }
            }

            // The collection is built from unitItems, with the two fixed entries first and then
            // the loaded units.
            ADV_CAL_UNITS = new ObservableCollection<ComboBoxListItem>(unitItems);

            // The connection choices, the lists the CON_*_SELECTED defaults are taken from.
            CON_SERIALPORT = Helpers.DataGridHelper.ConSerialPortNR;
            // Like the serial port line above, these take their values straight from static
            // members of Helpers.DataGridHelper.
            CON_BAUDRATE = Helpers.DataGridHelper.ConBaudrateNR;
            CON_CONTROLLER = Helpers.DataGridHelper.ConControllerNR;
            CON_IDTYPE = Helpers.DataGridHelper.ConIDTypeNR;

            //set defaults
            MEAS_RATE_SELECTED = Rates[RATE];
            // Index 3 is the item with Value 3, "250k". Since index equals Value in CAN_BITRATES,
            // the default bitrate code is 3.
            CAN_BITRATES_SELECTED = CAN_BITRATES[3];

            #region Commands

            // Each DelegateCommand wraps one view model method, and the view can invoke it through
            // the matching *Action property. Creating a command does not run its method.
            SelectDriverAction = new DelegateCommand(SelectDriver);
            SetDriverAsDefaultAction = new DelegateCommand(SetDriverAsDefault);
            Update_CMIN_Action = new DelegateCommand(Update_CMIN);
            AdvCalNumberFormatAction = new DelegateCommand(AdvCalNumberFormat);
            AdvCalAutoCalButton1Action = new DelegateCommand(AdvCalAutoCalButton1);
            AdvCalAutoCalButton2Action = new DelegateCommand(AdvCalAutoCalButton2);
            BasicCalAutoCalButton1Action = new DelegateCommand(BasicCalAutoCalButton1);
            BasicCalAutoCalButton2Action = new DelegateCommand(BasicCalAutoCalButton2);
            // CalZero is called through a lambda rather than passed as a method group, so this
            // command calls it with no arguments.
            CalZeroAction = new DelegateCommand(() => CalZero());
            // CalZeroNow is a separate method from CalZero, and it has its own command.
            CalZeroNowAction = new DelegateCommand(CalZeroNow);
            CalRemoveAction = new DelegateCommand(CalRemove);
            BasicCalTableCalButtonAction = new DelegateCommand(BasicCalTableCalButton);
            AdvCompensatedCalTableCalButtonAction = new DelegateCommand(AdvCompensatedCalTableCalButton);
            ShuntCalButtonAction = new DelegateCommand(ShuntCalButton);
            UnitsUpdateButtonAction = new DelegateCommand(UnitsUpdateButton);
            ResetUserCalibrationAction = new DelegateCommand(ResetUserCalibration);
            ResetFactoryCalibrationAction = new DelegateCommand(ResetFactoryCalibration);
            PasswordChangeButtonAction = new DelegateCommand(PasswordChangeButton);
            LoggingAction = new DelegateCommand(Logging);
            BackToLiveAction = new DelegateCommand(BackToLive);
            LoadAnotherLogFileAction = new DelegateCommand(LoadAnotherLogFile);
            ExportDeviceAction = new DelegateCommand(ExportDevice);
            RestoreDeviceAction = new DelegateCommand(RestoreDevice);
            CopyUnitsToUserAction = new DelegateCommand(CopyUnitsToUser);
            AdvCalTableCalButtonAction = new DelegateCommand(AdvCalTableCalButton);
            CanMessageSaveAction = new DelegateCommand(CanMessageSave);
            MantraCanRebootAction = new DelegateCommand(MantraCanReboot);
            MantraCanFullRebootAction = new DelegateCommand(MantraCanFullReboot);
            CanMessageStartStopPacketUpdateAction = new DelegateCommand(CanMessageStartStopPacketUpdate);
            CanMessageStreamingTypeAction = new DelegateCommand(CanMessageStreamingType);
            CanopenStartStreamingAction = new DelegateCommand(CanopenStartStreaming);
            CanopenStopStreamingAction = new DelegateCommand(CanopenStopStreaming);

            // I/O >> CAN COMMS SETTINGS
            MantraCanCommunicationUpdateAction = new DelegateCommand(MantraCanCommunicationUpdate);
            // CAN comms settings have two update commands, one for MantraCan and one for CANopen.
            CanopenCommunicationUpdateAction = new DelegateCommand(CanopenCommunicationUpdate);

            // I/O >> MANTRABUS COMMS SETTINGS
            MantraBusCommunicationUpdateAction = new DelegateCommand(MantraBusCommunicationUpdate);

            // I/O >> MODBUS COMMS SETTINGS
            ModbusCommunicationUpdateAction = new DelegateCommand(ModbusCommunicationUpdate);

            //I/O >> ASCII COMMS SETTINGS
            AsciiCommunicationUpdateAction = new DelegateCommand(AsciiCommunicationUpdate);

            // These CANopen commands, from PDO save through the node resets and restores, each map
            // to their own method.
            CanopenPDOSaveAction = new DelegateCommand(CanopenPDOSave);
            CanopenNMTStartAction = new DelegateCommand(CanopenNMTStart);
            CanopenNMTStopAction = new DelegateCommand(CanopenNMTStop);
            CanopenNMTPreopAction = new DelegateCommand(CanopenNMTPreop);
            CanopenNMTSyncAction = new DelegateCommand(CanopenNMTSync);
            CanopenNMTResetNodeAction = new DelegateCommand(CanopenNMTResetNode);
            CanopenNMTResetCommsAction = new DelegateCommand(CanopenNMTResetComms);
            CanopenRebootAction = new DelegateCommand(CanopenReboot);
            CanopenRebootFullAction = new DelegateCommand(CanopenRebootFull);
            // The Modbus and ASCII full-reboot commands are wired next to the CANopen ones and
            // follow the same pattern.
            ModbusRebootFullAction = new DelegateCommand(ModbusRebootFull);
            AsciiRebootFullAction = new DelegateCommand(AsciiRebootFull);
            CanopenResetToDefaultAction = new DelegateCommand(CanopenResetToDefault);
            CanopenRestoreAllParamsAction = new DelegateCommand(CanopenRestoreAllParams);
            CanopenRestoreCommsProfileAction = new DelegateCommand(CanopenRestoreCommsProfile);
            CanopenRestoreCanCommsAction = new DelegateCommand(CanopenRestoreCanComms);
            ResetViewAction = new DelegateCommand(ResetView);
            ExportCanopenMessagesAction = new DelegateCommand(ExportCanopenMessages);
            ExportMantracanMessagesAction = new DelegateCommand(ExportMantracanMessages);
            ClearCanopenMessagesAction = new DelegateCommand(ClearCanopenMessages);
            SetCanHeartbeatAction = new DelegateCommand(SetCanHeartbeat);
            // ConvertUnits has its own command, separate from UnitsUpdateButton and
            // CopyUnitsToUser above.
            ConvertUnitsAction = new DelegateCommand(ConvertUnits);
            // Connecting to a device and connecting to a demo each have their own command.
            ConnectToDeviceAction = new DelegateCommand(ConnectToDevice);
            ConnectToDemoAction = new DelegateCommand(ConnectToDemo);
            ExportTrafficMessagesAction = new DelegateCommand(ExportTrafficMessages);

            // The property name and method name differ here: SaveUserDataAction calls
            // SaveUserDataToRecord.
            SaveUserDataAction = new DelegateCommand(SaveUserDataToRecord);
            #endregion

            // The explicit cast throws InvalidCastException if mainWindow is a Window that is not
            // a Window1. A null window passes through the cast and leaves _mainWindow null.
            // Because this is the last statement, _mainWindow is unset while every earlier line
            // runs.
            _mainWindow = (Window1)mainWindow;
        }
    }
}
