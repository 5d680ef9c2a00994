using Compression;
using Galvevik.Controls;
using Galvevik.Helpers;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;
using PluginInterface;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using static Galvevik.Helpers.MiscModule;

namespace Galvevik.ViewModels
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        #region device access through the selected driver

        /// <summary>
        /// Reads a device value through the selected driver; log also writes it to the traffic
        /// list. A value the driver cannot give as a number, or a name it does not know (the CAN
        /// drivers throw), reads as 0; log then writes the driver's error.
        /// </summary>
        public float ReadValue(string name, bool log)
        {
            string text;
            try { text = _mainWindow.canDevice.ReadCommand(name, globalCanID); }
            catch (Exception ex) { text = string.Empty; if (log) WriteLog(name + ": " + ex.Message, true); }
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
            if (log) WriteLog(name + " = " + value.ToString(CultureInfo.InvariantCulture), false);
            return value;
        }

        /// <summary>
        /// Writes a device value through the selected driver; a write the driver refuses (the CAN
        /// drivers throw on a name they do not know) is shown as an error, as a refused connect is.
        /// </summary>
        public void WriteValue(string name, float value)
        {
            try { _mainWindow.canDevice.WriteCommand(name, value.ToString(CultureInfo.InvariantCulture), globalCanID); }
            catch (Exception ex) { _mainWindow.ShowNotification(ex.Message, NotificationType.Error, 5); }
        }

        /// <summary>
        /// Adds a line to the traffic list; isError marks it as an error line.
        /// </summary>
        public void WriteLog(string text, bool isError)
        {
            TRAFFIC_MESSAGES.Add(new TrafficMessage { Timestamp = DateTime.Now, Text = text, DataType = isError ? 1 : 0 });
        }

        /// <summary>
        /// Lets driver traffic into the traffic list.
        /// </summary>
        public void AllowTraffic()
        {
            TrafficAllowed = true;
            TRAFFIC_MESSAGE_VISIBLE = Visibility.Visible;
        }

        /// <summary>
        /// Keeps driver traffic, such as the live polling, out of the traffic list.
        /// </summary>
        public void DisableTraffic()
        {
            TrafficAllowed = false;
            TRAFFIC_MESSAGE_VISIBLE = Visibility.Hidden;
        }

        public void ClearTraffic()
        {
            TRAFFIC_MESSAGES.Clear();
        }

        /// <summary>
        /// Accepts (active) or drops the CAN traffic of one identifier.
        /// </summary>
        public void SetCanTraf(uint canId, bool active)
        {
            _mainWindow.canDevice.SetFilter(canId, active);
        }

        #endregion

        #region window and view state

        /// <summary>
        /// Applies the colour scheme again: every binding rereads its property, so the theme and
        /// BLUR, which notify nothing themselves, show their current values.
        /// </summary>
        public void GUIColourScheme()
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Enables or disables every action button of the forms.
        /// </summary>
        public void ToggleButton(bool state)
        {
            AdvCalAutoCalButton1Action_Enabled = AdvCalAutoCalButton2Action_Enabled = state;
            BasicCalAutoCalButton1Action_Enabled = BasicCalAutoCalButton2Action_Enabled = state;
            BasicCalTableCalButtonAction_Enabled = AdvCalTableCalButtonAction_Enabled = state;
            CanopenPDOSave_Enabled = state;
            GalvevikCanCommunicationUpdate_Enabled = GalvevikBusCommunicationUpdate_Enabled = ModbusCommunicationUpdate_Enabled = state;
            OnPropertyChanged(string.Empty);
        }

        public void SetLoggingActive(bool active)
        {
            loggingActive = active;
        }

        /// <summary>
        /// True while the activity log runs.
        /// </summary>
        public bool IsLoggingActive()
        {
            return loggingActive;
        }

        /// <summary>
        /// Shows or hides the IO activity (visibility as a Visibility value); notify refreshes
        /// its binding.
        /// </summary>
        public void IO_ACTIVITY_VISIBLE(uint visibility, bool notify)
        {
            IO_ACTIVITY = (Visibility)visibility;
            if (notify) OnPropertyChanged(nameof(IO_ACTIVITY));
        }

        /// <summary>
        /// Fills the measurement rates, one per rate code; selectCurrent also selects the rate the
        /// device runs at.
        /// </summary>
        private void PopulateRates(bool selectCurrent)
        {
            MEAS_RATE = new ObservableCollection<ComboBoxListItem>(DataGridHelper.ComboMeasurementRateNR);
            if (selectCurrent) MEAS_RATE_SELECTED = Rates[RATE];
        }

        /// <summary>
        /// Asked when a tile is clicked while an algorithm or sequence is being edited: leaving
        /// ends the edit and goes on with the click, staying keeps the form.
        /// </summary>
        internal async void ShowSaveAlgorithmSaveDialog(MaTile tile)
        {
            var settings = new MetroDialogSettings { AffirmativeButtonText = "Leave", NegativeButtonText = "Stay" };
            MessageDialogResult result = await DialogManager.ShowMessageAsync(_mainWindow, tile.MenuTitle, "Leave this form? Changes that are not saved are lost.", MessageDialogStyle.AffirmativeAndNegative, settings);
            if (result == MessageDialogResult.Affirmative)
            {
                FormState = MenuState.Normal;
                tile.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            }
        }

        /// <summary>
        /// Sets the status text of the device operation under way.
        /// </summary>
        private void SetStatusText(string text)
        {
            STATUS_LEFT = text;
        }

        /// <summary>
        /// Makes the device keep the values written to it.
        /// </summary>
        private void StoreValues()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Nosv);
        }

        /// <summary>
        /// Makes the device keep the values ConfirmFactoryReset wrote.
        /// </summary>
        private void StoreFactoryResetValues()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Nosv);
        }

        #endregion

        #region command handlers

        /// <summary>
        /// Creates the driver named by SelectedDriver with new and hands it to the window's driver
        /// fields; ConnectToDevice subscribes the window's handlers to its events. A name that is
        /// not in DRIVERS selects the first driver. The driver replaced is disconnected, if it was
        /// connected, and loses the window's handlers.
        /// </summary>
        private void SelectDriver()
        {
            DriverItem item = DRIVERS.FirstOrDefault(d => d.Name == SelectedDriver) ?? DRIVERS[0];
            SelectedDriver = item.Name;
            selectedDriverItem = item;
            IDriverInterface old = _mainWindow.canDevice;
            if (old != null)
            {
                // The CAN drivers throw on a Disconnect before their first connect.
                if (CONNECTION_TYPE != "") old.Disconnect();
                old.OnTrafficReceived -= _mainWindow.OnTrafficReceivedRead;
                old.OnMessageReceived -= _mainWindow.OnMessageReceived;
                old.OnMessageReceived -= _mainWindow.HardMessageReceived;
                Protocol = ConnectionMode = CONNECTION_TYPE = "";
            }
            IDriverInterface driver = item.Create();
            _mainWindow.canDevice = _mainWindow._canOpen = _mainWindow.UdsUtilities = driver;
            STATUS_DLL = driver.Name() + " " + driver.Version();
        }

        /// <summary>
        /// Stores the selected driver in the settings file as the one to start with.
        /// </summary>
        private void SetDriverAsDefault()
        {
            MiscModule.CreateXMLFile(MiscModule.SettingsFile, "DefaultDriver", SelectedDriver, "Settings");
        }

        /// <summary>
        /// Connects the selected driver: a serial driver on the selected port at the selected baud
        /// rate, a CAN driver through the selected controller at the selected bit rate.
        /// </summary>
        private void ConnectToDevice()
        {
            ConnectToDevice(false);
        }

        /// <summary>
        /// Connects the driver SelectDriver created, for ConnectToDevice and ConnectToDemo; demo
        /// switches the demo paths on or off where the driver's Mode means demo. A connection
        /// still open is closed first. The window's handlers are subscribed here (the home page
        /// takes them off again). The connection is named, and polling started, only once the
        /// driver reports it connected; a connect the driver refuses is shown as an error.
        /// </summary>
        private void ConnectToDevice(bool demo)
        {
            IDriverInterface driver = _mainWindow.canDevice;
            DriverItem item = selectedDriverItem;
            if (CONNECTION_TYPE != "") driver.Disconnect();
            Protocol = ConnectionMode = CONNECTION_TYPE = "";
            driver.OnTrafficReceived -= _mainWindow.OnTrafficReceivedRead;
            driver.OnMessageReceived -= _mainWindow.OnMessageReceived;
            driver.OnMessageReceived -= _mainWindow.HardMessageReceived;
            driver.OnTrafficReceived += _mainWindow.OnTrafficReceivedRead;
            driver.OnMessageReceived += _mainWindow.OnMessageReceived;
            driver.OnMessageReceived += _mainWindow.HardMessageReceived;
            if (item.DemoMode) driver.Mode = demo;
            try
            {
                if (item.Serial)
                {
                    SELECTED_COMPORT = Convert.ToInt32(CON_SERIALPORT_SELECTED.Value);
                    driver.ConnectSerialPort(SELECTED_COMPORT, Convert.ToInt32(CON_BAUDRATE_SELECTED.Value));
                }
                else
                {
                    string[] adapters = driver.GetCANDevices();
                    LibType = CON_CONTROLLER_SELECTED.Text;
                    // The CAN drivers name their adapter types in capitals (IXXAT, VECTOR).
                    driver.ConnectCanDriver(LibType.ToUpperInvariant(), adapters.FirstOrDefault(), BitRate(CAN_BITRATES_SELECTED), Convert.ToInt32(CON_IDTYPE_SELECTED.Value) == 1);
                }
            }
            catch (Exception ex)
            {
                _mainWindow.ShowNotification(ex.Message, NotificationType.Error, 5);
                return;
            }
            STATUS_LEFT = driver.Status();
            GUIColourScheme();
            if (driver.IsConnected())
            {
                // The CAN drivers take the connection mode and type whose branches set the CAN
                // traffic filter (Window1.StartLogging, Window1.Pages); a serial connection is named by its protocol.
                Protocol = ResourceLoader.LookupString(item.ProtocolId);
                ConnectionMode = item.Serial ? Protocol : ResourceLoader.LookupString(14582);
                CONNECTION_TYPE = item.Serial ? Protocol : ResourceLoader.LookupString(15277);
                FIRMWARE_VERSION = driver.Version();
                _mainWindow.ResumePolling();
            }
        }

        /// <summary>
        /// The bit rate in bit/s of a bit rate entry such as "62.5k" or "1M".
        /// </summary>
        private static int BitRate(ComboBoxListItem item)
        {
            string text = item.Text;
            double factor = text.EndsWith("M") ? 1000000 : 1000;
            return (int)(double.Parse(text.TrimEnd('k', 'M'), CultureInfo.InvariantCulture) * factor);
        }

        /// <summary>
        /// Connects the selected driver in demo mode.
        /// </summary>
        private void ConnectToDemo()
        {
            ConnectToDevice(true);
        }

        private void Update_CMIN()
        {
            WriteValue(ObjectDictionary.Cmin, SMIN);
        }

        private void AdvCalNumberFormat()
        {
            SYS_ADVCAL_FORMAT = Convert.ToString(ADV_CAL_INFO_FORMAT_SELECTED.Value);
        }

        /// <summary>
        /// The auto calibration buttons take the present raw reading as the input of their point.
        /// </summary>
        private void AdvCalAutoCalButton1()
        {
            AdvCalTableCalInput1 = ReadValue(ObjectDictionary.Sraw, true);
            AdvCalAutoCalButton2Action_Enabled = true;
        }

        private void AdvCalAutoCalButton2()
        {
            AdvCalTableCalInput2 = ReadValue(ObjectDictionary.Sraw, true);
            AdvCalTableCalButtonAction_Enabled = true;
        }

        private void BasicCalAutoCalButton1()
        {
            BasicCalTableCalInput1 = ReadValue(ObjectDictionary.Craw, true);
            BasicCalAutoCalButton2Action_Enabled = true;
        }

        private void BasicCalAutoCalButton2()
        {
            BasicCalTableCalInput2 = ReadValue(ObjectDictionary.Craw, true);
            BasicCalTableCalButtonAction_Enabled = true;
        }

        /// <summary>
        /// Takes the present output as the tare value; true once it is taken.
        /// </summary>
        private bool CalZero()
        {
            GlobalTareValue = ReadValue(ObjectDictionary.Sout, true);
            return true;
        }

        private void CalZeroNow()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Dozr);
        }

        private void CalRemove()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Remz);
            GlobalTareValue = 0;
        }

        private void BasicCalTableCalButton()
        {
            WriteValue(ObjectDictionary.Clx1, BasicCalTableCalInput1);
            WriteValue(ObjectDictionary.Clk1, BasicCalTableCalValue1);
            WriteValue(ObjectDictionary.Clx2, BasicCalTableCalInput2);
            WriteValue(ObjectDictionary.Clk2, BasicCalTableCalValue2);
            calTableChanged = true;
        }

        private void AdvCalTableCalButton()
        {
            WriteValue(ObjectDictionary.Clx1, AdvCalTableCalInput1);
            WriteValue(ObjectDictionary.Clk1, AdvCalTableCalValue1);
            WriteValue(ObjectDictionary.Clx2, AdvCalTableCalInput2);
            WriteValue(ObjectDictionary.Clk2, AdvCalTableCalValue2);
            calTableChanged = true;
        }

        private void AdvCompensatedCalTableCalButton()
        {
            WriteValue(ObjectDictionary.Ct1, AdvCompensatedCalTableCalInput1);
            WriteValue(ObjectDictionary.Ctg1, AdvCompensatedCalTableCalValue1);
            WriteValue(ObjectDictionary.Ct2, AdvCompensatedCalTableCalInput2);
            WriteValue(ObjectDictionary.Ctg2, AdvCompensatedCalTableCalValue2);
            calTableChanged = true;
        }

        /// <summary>
        /// Switches the shunt calibration on or off; the button text names the next action.
        /// </summary>
        private void ShuntCalButton()
        {
            bool enable = ShuntCalButtonAction_Text == "Enable";
            _mainWindow.SendRawCommand(enable ? ObjectDictionary.Scon : ObjectDictionary.Scof);
            ShuntCalButtonAction_Text = enable ? "Disable" : "Enable";
        }

        /// <summary>
        /// Writes the cell and system unit codes, which are held as hex text.
        /// </summary>
        private void UnitsUpdateButton()
        {
            WriteValue(ObjectDictionary.Cell, Convert.ToInt32(CELL_UNITS, 16));
            WriteValue(ObjectDictionary.Sys, Convert.ToInt32(SYS_UNITS, 16));
        }

        /// <summary>
        /// Asks first, then resets the user calibration (ConfirmUserReset).
        /// </summary>
        private void ResetUserCalibration()
        {
            ConfirmUserReset();
        }

        /// <summary>
        /// Asks first, then resets the factory calibration: ConfirmFactoryReset, the longer of the two
        /// reset sequences.
        /// </summary>
        private void ResetFactoryCalibration()
        {
            ConfirmFactoryReset();
        }

        /// <summary>
        /// Nothing in the program keeps or checks a password, so the button only says so.
        /// </summary>
        private void PasswordChangeButton()
        {
            _mainWindow.ShowNotification("This program keeps no password to change.", NotificationType.Information, 5);
        }

        /// <summary>
        /// Starts logging, or stops it while it runs.
        /// </summary>
        private void Logging()
        {
            if (loggingActive) _mainWindow.StopActivityLog();
            else _mainWindow.StartLogging();
        }

        private void BackToLive()
        {
            _mainWindow.BackToLive();
        }

        private void LoadAnotherLogFile()
        {
            _mainWindow.OnLoadLog(_mainWindow, null);
        }

        private void ExportDevice()
        {
            _mainWindow.MetroWindow_MouseDoubleClick(_mainWindow, null);
        }

        private void RestoreDevice()
        {
            _mainWindow.menuItem_Click_1_Import_Data(_mainWindow, null);
        }

        private void CopyUnitsToUser()
        {
            CustomCellUnits = ADV_CAL_UNITS_SELECTED.DisplayText;
        }

        private void CanMessageSave()
        {
            StoreValues();
        }

        private void MantraCanReboot()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Reboot);
        }

        private void MantraCanFullReboot()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Wdrst);
        }

        /// <summary>
        /// Starts the device's packet updates, or stops them while they run.
        /// </summary>
        private void CanMessageStartStopPacketUpdate()
        {
            packetUpdate = !packetUpdate;
            WriteValue(ObjectDictionary.Strmtype, packetUpdate ? 1 : 0);
        }

        /// <summary>
        /// Writes the streaming type chosen from CAN_MSG_STREAMING (its first entry until one is
        /// chosen).
        /// </summary>
        private void CanMessageStreamingType()
        {
            WriteValue(ObjectDictionary.Strmtype, Convert.ToSingle(CAN_MSG_STREAMING_SELECTED.Value));
        }

        private void CanopenStartStreaming()
        {
            WriteValue(ObjectDictionary.Strmtype, 1);
        }

        private void CanopenStopStreaming()
        {
            WriteValue(ObjectDictionary.Strmtype, 0);
        }

        // I/O >> CAN COMMS SETTINGS
        private void MantraCanCommunicationUpdate()
        {
            WriteValue(ObjectDictionary.Bps, Convert.ToSingle(CAN_BITRATES_SELECTED.Value));
            WriteValue(ObjectDictionary.IdSize, IDSIZE);
            WriteValue(ObjectDictionary.NodeIdH, NODEIDH);
            WriteValue(ObjectDictionary.NodeIdL, NODEIDL);
        }

        private void CanopenCommunicationUpdate()
        {
            WriteValue(ObjectDictionary.Bps, Convert.ToSingle(CAN_BITRATES_SELECTED.Value));
            WriteValue(ObjectDictionary.NodeIdL, NODEIDL);
        }

        // I/O >> MANTRABUS COMMS SETTINGS
        private void MantraBusCommunicationUpdate()
        {
            WriteValue(ObjectDictionary.Busb, Convert.ToSingle(MANTRABUS_BITRATES_SELECTED.Value));
            WriteValue(ObjectDictionary.Stn, STN);
        }

        // I/O >> MODBUS COMMS SETTINGS
        private void ModbusCommunicationUpdate()
        {
            WriteValue(ObjectDictionary.Baud, BAUD);
            WriteValue(ObjectDictionary.Stn, CON_STATION);
        }

        //I/O >> ASCII COMMS SETTINGS
        private void AsciiCommunicationUpdate()
        {
            WriteValue(ObjectDictionary.Baud, Convert.ToSingle(CON_BAUDRATE_SELECTED.Value));
        }

        private void CanopenPDOSave()
        {
            _mainWindow.SendRawCommand("StoreParameters");
        }

        private void CanopenNMTStart()
        {
            _mainWindow.SendRawCommand("NMT_START");
        }

        private void CanopenNMTStop()
        {
            _mainWindow.SendRawCommand("NMT_STOP");
        }

        private void CanopenNMTPreop()
        {
            _mainWindow.SendRawCommand("NMT_PREOP");
        }

        private void CanopenNMTSync()
        {
            _mainWindow.SendRawCommand("SYNC");
        }

        private void CanopenNMTResetNode()
        {
            _mainWindow.SendRawCommand("NMT_RESET_NODE");
        }

        private void CanopenNMTResetComms()
        {
            _mainWindow.SendRawCommand("NMT_RESET_COMMS");
        }

        /// <summary>
        /// A CANopen node reboots by NMT: its communication (reboot) or the whole node (full).
        /// </summary>
        private void CanopenReboot()
        {
            _mainWindow.SendRawCommand("NMT_RESET_COMMS");
        }

        private void CanopenRebootFull()
        {
            _mainWindow.SendRawCommand("NMT_RESET_NODE");
        }

        private void ModbusRebootFull()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Wdrst);
        }

        private void AsciiRebootFull()
        {
            _mainWindow.SendRawCommand(ObjectDictionary.Wdrst);
        }

        /// <summary>
        /// The restores run the CANopen driver's restore objects: all parameters (0x1011 sub 1)
        /// for the first two, the communication parameters (0x1011 sub 2) for the last two.
        /// </summary>
        private void CanopenResetToDefault()
        {
            _mainWindow.SendRawCommand("RestoreDefaultParameters");
        }

        private void CanopenRestoreAllParams()
        {
            _mainWindow.SendRawCommand("RestoreDefaultParameters");
        }

        private void CanopenRestoreCommsProfile()
        {
            _mainWindow.SendRawCommand("RestoreCommunicationParameters");
        }

        private void CanopenRestoreCanComms()
        {
            _mainWindow.SendRawCommand("RestoreCommunicationParameters");
        }

        private void ResetView()
        {
            _mainWindow.ResetViewControls();
        }

        /// <summary>
        /// Writes the received CANopen messages to Export_CANopen_yyyyMMdd_HH-mm.txt in the
        /// export folder.
        /// </summary>
        private void ExportCanopenMessages()
        {
            string path = Path.Combine(MiscModule.ExportFolder, "Export_CANopen_" + DateTime.Now.ToString("yyyyMMdd_HH-mm") + ".txt");
            File.WriteAllLines(path, CANOPEN_MESSAGES.Select(m => m.Content));
            _mainWindow.ShowNotification(Path.GetFileName(path), NotificationType.Success, 5);
        }

        private void ExportMantracanMessages()
        {
            MiscModule.ExportCanMessages();
            _mainWindow.ShowNotification(Path.GetFileName(MiscModule.SettingsFile), NotificationType.Success, 5);
        }

        private void ExportTrafficMessages()
        {
            bool exported = MiscModule.ExportModbusMessages(string.Empty);
            _mainWindow.ShowNotification(Path.GetFileName(MiscModule.ModbusExportFile), exported ? NotificationType.Success : NotificationType.Error, 5);
        }

        private void ClearCanopenMessages()
        {
            CANOPEN_MESSAGES.Clear();
        }

        /// <summary>
        /// Sets the CANopen producer heartbeat time (0x1017) to HEARTBEAT.
        /// </summary>
        private void SetCanHeartbeat()
        {
            WriteValue("ProducerHeartbeatTime", HEARTBEAT);
        }

        /// <summary>
        /// Writes the unit chosen from the conversion units (CONV_UNITS_SELECTED) as the device's
        /// system unit (SYS: the object is a guess, the code names none for the conversion).
        /// </summary>
        private void ConvertUnits()
        {
            WriteValue(ObjectDictionary.Sys, Convert.ToSingle(CONV_UNITS_SELECTED.Value));
        }

        /// <summary>
        /// Writes the user values USR1 to USR9 to the device's record.
        /// </summary>
        private void SaveUserDataToRecord()
        {
            float[] values = { USR1, USR2, USR3, USR4, USR5, USR6, USR7, USR8, USR9 };
            for (int i = 0; i < values.Length; i++)
                WriteValue("USR" + (i + 1), values[i]);
        }

        #endregion
    }
}
