using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Compression;
using Galvevik.Helpers;
using Galvevik.ViewModels;
using Galvevik.Views;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;
using PluginInterface;
using static Galvevik.Helpers.MiscModule;

namespace Galvevik
{
    /// <summary>
    /// Interaction logic for Window1.xaml: the window's state, its start and the members its
    /// other pieces, the view model and the views call.
    /// </summary>
    public partial class Window1 : MetroWindow
    {
        #region view model and drivers

        /// <summary>
        /// The view model, the window's DataContext. Device, SettingViewModel, mainStatusBar and
        /// appProt are the same object under the names the pieces use.
        /// </summary>
        internal MainViewModel deviceModel;
        private MainViewModel Device => deviceModel;
        private MainViewModel SettingViewModel => deviceModel;
        private MainViewModel mainStatusBar => deviceModel;
        private MainViewModel appProt => deviceModel;

        /// <summary>
        /// The driver the view model's SelectDriver created; all three fields hold it.
        /// </summary>
        internal IDriverInterface canDevice;
        internal IDriverInterface _canOpen;
        internal IDriverInterface UdsUtilities;

        #endregion

        #region timers

        private readonly DispatcherTimer updateTimer = new DispatcherTimer();
        private readonly CSTimer sampleTimer = new CSTimer();
        private readonly CSTimer logTimer = new CSTimer { Mode = 1 };
        private readonly DispatcherTimer _updateIO = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
        private readonly DispatcherTimer _chartTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
        private readonly DispatcherTimer _updateIOSearch = new DispatcherTimer();
        private readonly DispatcherTimer _dataRetrieval = new DispatcherTimer();
        private readonly DispatcherTimer _revisionFlipTimer = new DispatcherTimer();
        private readonly DispatcherTimer _dateTimeTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private readonly DispatcherTimer _workerIdenLock = new DispatcherTimer();
        private readonly DispatcherTimer _workerLearnHardware = new DispatcherTimer();
        private readonly DispatcherTimer _workerLearnSoftware = new DispatcherTimer();
        private readonly DispatcherTimer GetColectorDataTimerUpdate = new DispatcherTimer();
        private readonly DispatcherTimer UpdateChartLogGraph = new DispatcherTimer();

        #endregion

        #region pages shown in MainSection

        private readonly UserControl LearnForm = new UserControl { Name = "LearnForm" };
        private readonly UserControl EntryTerminalScreen = new UserControl { Name = "EntryTerminalScreen" };
        private readonly FactoryView EntryExpertScreen = new FactoryView();
        private readonly UserControl EntryLedCodeScreen = new UserControl { Name = "EntryLedCodeScreen" };
        private readonly RatesFilterView EntrySettingScreen = new RatesFilterView();
        private readonly FileView EntryDebugScreen = new FileView();
        private readonly UserControl EntryCanStopScreen = new UserControl { Name = "EntryCanStopScreen" };
        private readonly GraphView EntryGraphScreen = new GraphView();
        private readonly IdenView EntryIdenScreen = new IdenView();
        private readonly UserView EntryRemoteOptionsScreen = new UserView();
        private readonly AdvCalView EntrySensorConfigurationScreen = new AdvCalView();
        private readonly UserControl EntryModbusScreen = new UserControl { Name = "EntryModbusScreen" };
        private readonly UserControl EntryRemoteAnyRPM = new UserControl { Name = "EntryRemoteAnyRPM" };
        private readonly InfoView EntryInfoScreen = new InfoView();
        private readonly Ds485View EntryDs485Screen = new Ds485View();
        private Window _windowTraffic;

        #endregion

        #region state

        private string PageTitle { get; set; }
        private string PageSubtitle { get; set; }
        /// <summary>
        /// True while the traffic panel is collapsed.
        /// </summary>
        internal bool IsCollapsed { get; set; }
        private bool IsFactory => deviceModel.CurrentMenu == ResourceLoader.LookupString(14440);
        private bool SwitchingToHome;
        private bool AwaitingReconnecting;
        private bool GlobalIDFirst;
        private bool GoingToLoadLoggingFile;
        private bool CanLogWindowLoaded;
        private bool Shutdown;
        private bool _closing;
        private bool _paused;
        private bool _logPaused;
        private string _tempTotalLogging = string.Empty;
        private ConcurrentQueue<QueuedMessage> HomeLogging = new ConcurrentQueue<QueuedMessage>();
        private double XAxisMin, XAxisMax, YAxisMin, YAxisMax, viewRange;

        private DateTime logStartTime;
        private string logBuffer = string.Empty;
        private readonly object logLock = new object();
        private volatile bool isLogging;
        private volatile bool logActive;
        private string logStatusText = string.Empty;

        #endregion

        /// <summary>
        /// Loads the window, makes it the application's main window with a new view model, fills
        /// the menu, creates the driver stored as the default and applies the layout closing saved.
        /// </summary>
        public Window1()
        {
            InitializeComponent();

            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Galvevik");
            Directory.CreateDirectory(dataFolder);
            MiscModule.ExportFolder = dataFolder;
            MiscModule.SettingsFile = Path.Combine(dataFolder, "Settings.ini");
            MiscModule.DefaultSaveFolder = dataFolder + Path.DirectorySeparatorChar;

            // The tiles read the main window's view model when they are created.
            DataContext = deviceModel = new MainViewModel(this);
            Application.Current.MainWindow = this;

            // Each tile is named by the page key ChangeLanguagePage switches on, the page whose
            // title and subtitle are the tile's texts; MaMenu hands the name on when it is clicked.
            mnuMain.AddMenu(ResourceLoader.LookupString(14426), string.Empty, MenuNames.MenuText19, MenuNames.MenuText20);
            mnuMain.AddMenu(ResourceLoader.LookupString(14372), string.Empty, MenuNames.MenuText10, MenuNames.MenuText09);
            mnuMain.AddMenu(ResourceLoader.LookupString(14462), string.Empty, MenuNames.MenuText02, MenuNames.MenuText03);
            mnuMain.AddMenu(ResourceLoader.LookupString(15318), string.Empty, MenuNames.MenuText26, MenuNames.MenuText25);
            mnuMain.AddMenu(ResourceLoader.LookupString(14440), string.Empty, MenuNames.MenuText08, MenuNames.MenuText07);
            mnuMain.AddMenu(ResourceLoader.LookupString(15300), string.Empty, MenuNames.MenuText27, MenuNames.MenuText28);
            mnuMain.AddMenu(ResourceLoader.LookupString(14449), string.Empty, MenuNames.MenuText18, MenuNames.MenuText17);
            mnuMain.AddMenu(ResourceLoader.LookupString(14414), string.Empty, MenuNames.MenuText24, MenuNames.MenuText23);
            mnuMain.AddMenu(ResourceLoader.LookupString(14352), string.Empty, MenuNames.MenuText04, MenuNames.MenuText05);
            mnuMain.AddMenu(ResourceLoader.LookupString(14360), string.Empty, MenuNames.MenuText16, MenuNames.MenuText15);
            mnuMain.AddMenu(ResourceLoader.LookupString(14435), string.Empty, MenuNames.MenuText21, MenuNames.MenuText22);
            mnuMain.AddMenu(ResourceLoader.LookupString(14384), string.Empty, MenuNames.MenuText14, MenuNames.MenuText13);
            mnuMain.AddMenu(ResourceLoader.LookupString(14341), string.Empty, MenuNames.MenuText30, MenuNames.MenuText31);
            mnuMain.AddMenu(ResourceLoader.LookupString(15328), string.Empty, MenuNames.MenuText32, MenuNames.MenuText33);
            mnuMain.AddMenu(ResourceLoader.LookupString(15342), string.Empty, MenuNames.MenuText34, MenuNames.MenuText35);

            updateTimer.Tick += (s, e) => { deviceModel.STATUS_LEFT = logStatusText + (DateTime.Now - logStartTime).ToString(@"hh\:mm\:ss"); deviceModel.GUIColourScheme(); };
            logTimer.Tick += (s, e) => TakeLogSample();
            // Reads only once ConnectToDevice has connected the driver (CONNECTION_TYPE is set then);
            // the CAN drivers report IsConnected before they are.
            _updateIO.Tick += (s, e) => { if (deviceModel.CONNECTION_TYPE != "") deviceModel.MeasuredValue = deviceModel.ReadValue(ObjectDictionary.Sout, false); };
            _chartTimer.Tick += (s, e) => dataChart.capDataViewer.ViewXY.PointLineSeries[0].AddPoints(new[] { new Arction.Wpf.Charting.SeriesPoint(dataChart.capDataViewer.ViewXY.XAxes[0].DateTimeToAxisValue(DateTime.Now), deviceModel.MeasuredValue) }, false);
            UpdateChartLogGraph.Tick += (s, e) => EntryGraphScreen.ChartScreen.ViewXY.PointLineSeries[0].AddPoints(new[] { new Arction.Wpf.Charting.SeriesPoint(EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].DateTimeToAxisValue(DateTime.Now), deviceModel.MeasuredValue) }, false);
            _dateTimeTimer.Tick += (s, e) => deviceModel.STATUS_APP = DateTime.Now.ToString("G");

            deviceModel.SelectedDriver = MiscModule.ReadXMLFile(MiscModule.SettingsFile, "DefaultDriver", deviceModel.SelectedDriver, "Settings");
            deviceModel.SelectDriverAction.Execute(null);
            SetDateTimeUpdate(true);

            // The layout OnClosing saved, read back in the culture it was written in.
            double Layout(string key, double value) => double.Parse(MiscModule.ReadXMLFile(MiscModule.SettingsFile, key, value.ToString(), Constants.TrafficSection));
            Height = Layout(Constants.WindowHeightKey, Height);
            Width = Layout(Constants.WindowWidthKey, Width);
            Left = Layout(Constants.TrafficLeftKey, Left);
            Top = Layout(Constants.TrafficTopKey, Top);
            deviceModel.TrafficHeight = Layout(Constants.TrafficHeightKey, deviceModel.TrafficHeight);
            deviceModel.TrafficPositionX = Layout(Constants.TrafficPositionXKey, deviceModel.TrafficPositionX);
            deviceModel.TrafficPositionY = Layout(Constants.TrafficPositionYKey, deviceModel.TrafficPositionY);
            deviceModel.TrafficWidth = Layout(Constants.TrafficWidthKey, deviceModel.TrafficWidth);
            ToggleWindowState(MiscModule.ReadXMLFile(MiscModule.SettingsFile, Constants.TrafficExpandKey, Constants.IS_NO, Constants.TrafficSection) != Constants.IS_YES);
        }

        #region notifications and overlays

        /// <summary>
        /// Shows a notification for the given number of seconds.
        /// </summary>
        internal void ShowNotification(string message, NotificationType type, int seconds)
        {
            new NotificationManager().Show(new NotificationContent { Title = deviceModel.ApplicationFamilyName, Message = message, Type = type }, expirationTime: TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// Blurs and disables the window's content while a dialog is open.
        /// </summary>
        internal void ShowOverlay()
        {
            deviceModel.BLUR = EmbeddedTables.GetFloat(17);
            MainWindowGrid.IsEnabled = false;
        }

        internal void HideOverlay()
        {
            deviceModel.BLUR = EmbeddedTables.GetFloat(4);
            MainWindowGrid.IsEnabled = true;
            deviceModel.GUIColourScheme();
        }

        private void ShowStatusMessage(string message)
        {
            deviceModel.STATUS_LEFT = message;
            deviceModel.GUIColourScheme();
        }

        private void BlinkingStandby(string message)
        {
            ShowNotification(message, NotificationType.Information, 3);
        }

        /// <summary>
        /// Asks for the address to save to; null when cancelled.
        /// </summary>
        private Task<string> BlinkingSave()
        {
            return Task.FromResult(Microsoft.VisualBasic.Interaction.InputBox("Enter the address:", deviceModel.ApplicationFamilyName));
        }

        private Task BlinkingSaveToAddress()
        {
            return this.ShowMessageAsync(deviceModel.ApplicationFamilyName, "The address entered does not match the device's address.", MessageDialogStyle.Affirmative, null);
        }

        /// <summary>
        /// Hides the page header while a dialog shows; UpdateText shows it again.
        /// </summary>
        private void ClearText()
        {
            deviceModel.MenuTitle = string.Empty;
            deviceModel.MenuDescription = string.Empty;
        }

        private void UpdateText()
        {
            UpdateHeader(string.Empty, false);
        }

        /// <summary>
        /// Shows the page title, followed by text, and the page subtitle; append keeps the
        /// description shown.
        /// </summary>
        private void UpdateHeader(string text, bool append)
        {
            deviceModel.MenuTitle = PageTitle + text;
            if (!append) deviceModel.MenuDescription = PageSubtitle;
        }

        #endregion

        #region pages and navigation

        private void LanguageUIChange(string pageName)
        {
            deviceModel.ActivePage = pageName;
        }

        private void ToggleNavigation(bool state)
        {
            mnuMain.IsEnabled = state;
        }

        private void ApplyAppMode()
        {
            mnuMain.Refresh();
        }

        /// <summary>
        /// Collapses (true) or expands the traffic panel.
        /// </summary>
        private void ToggleWindowState(bool collapse)
        {
            IsCollapsed = collapse;
            MainViewGrid.ColumnDefinitions[1].Width = new GridLength(collapse ? 0 : deviceModel.TrafficWidth);
        }

        /// <summary>
        /// Keeps the width the user dragged the traffic panel to; dragged shut, it is collapsed.
        /// </summary>
        private void OnTrafficSized(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            deviceModel.TrafficWidth = MainViewGrid.ColumnDefinitions[1].Width.Value;
            IsCollapsed = deviceModel.TrafficWidth == 0;
        }

        private void ShowWelcomeScreen()
        {
            _ = ChangeLanguagePage(ResourceLoader.LookupString(14426));
        }

        /// <summary>
        /// Takes the device's node id as the id the view model talks to.
        /// </summary>
        private void SetAutoModelSlaveID()
        {
            deviceModel.globalCanID = Convert.ToUInt32(deviceModel.ReadValue(ObjectDictionary.NodeIdL, false));
        }

        /// <summary>
        /// Reads the log file named in the view model for the log page.
        /// </summary>
        private void OnLoggingDataLoad()
        {
            string path = deviceModel.LOGFILENAME;
            _tempTotalLogging = File.Exists(path) && !IsFileLocked(path) ? File.ReadAllText(path) : string.Empty;
        }

        #endregion

        #region polling, chart and communication

        private void SetPolling(bool state)
        {
            if (state)
            {
                _updateIO.Start();
                _chartTimer.Start();
            }
            else
            {
                _updateIO.Stop();
                _chartTimer.Stop();
            }
        }

        internal void ResumePolling()
        {
            SetPolling(true);
        }

        private void EnableReportUpdates(bool state)
        {
            SetPolling(state);
        }

        private void CanClose()
        {
            EnableReportUpdates(true);
        }

        private void SetDateTimeUpdate(bool state)
        {
            if (state) _dateTimeTimer.Start();
            else _dateTimeTimer.Stop();
        }

        /// <summary>
        /// Clears the chart and its measuring tools.
        /// </summary>
        internal void ResetViewControls()
        {
            dataChart.capDataViewer.ViewXY.PointLineSeries[0].Clear();
            deviceModel.ChartMeasureX = false;
            deviceModel.ChartMeasureY = false;
            deviceModel.ChartShowCursor = false;
        }

        /// <summary>
        /// Leaves a loaded log and shows live data again.
        /// </summary>
        internal void BackToLive()
        {
            _paused = false;
            GoingToLoadLoggingFile = false;
            ResetViewControls();
            dataChart.capDataViewer.ViewXY.DropOldSeriesData = true;
            dataChart.btnPauseChart.Visibility = Visibility.Visible;
            deviceModel.LOAD_ANOTHER_VISIBLE = Visibility.Hidden;
            deviceModel.CLEAR_CHART_VISIBLE = Visibility.Visible;
            deviceModel.GUIColourScheme();
            SetPolling(true);
        }

        /// <summary>
        /// Sets the chart updates, the main chart's and the log chart's, to the selected measurement
        /// rate, e.g. 5.2Hz gives about 192 ms.
        /// </summary>
        private void ChartSettings()
        {
            double rate = double.Parse(deviceModel.MEAS_RATE_SELECTED.Text.Replace("Hz", string.Empty), CultureInfo.InvariantCulture);
            _chartTimer.Interval = UpdateChartLogGraph.Interval = TimeSpan.FromMilliseconds(1000 / rate);
        }

        /// <summary>
        /// Runs on its own thread: sends the selected rate to the device and reconnects; a rate the
        /// driver refuses is shown as an error (WriteValue).
        /// </summary>
        private void RestartCommunication()
        {
            deviceModel.WriteValue(ObjectDictionary.Rate, Convert.ToSingle(deviceModel.MEAS_RATE_SELECTED.Value));
            canDevice.Reconnect();
        }

        /// <summary>
        /// Completes once the driver reports the device connected again.
        /// </summary>
        private async Task WaitForDeviceAsync(int node)
        {
            while (!canDevice.IsConnected())
            {
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// Runs a command through the driver; a command the driver refuses is shown as an error.
        /// </summary>
        internal void SendRawCommand(string command)
        {
            try { canDevice.ExecuteCommand(command, deviceModel.globalCanID); }
            catch (Exception ex) { ShowNotification(ex.Message, NotificationType.Error, 5); }
        }

        internal void SendBasicCommand()
        {
            canDevice.ClearBuffers();
        }

        /// <summary>
        /// Writes an imported setting, or the log chart's, to the device; a write the driver refuses
        /// is shown as an error.
        /// </summary>
        private void UpdateSetting(string name, string value)
        {
            try { canDevice.WriteCommand(name, value, deviceModel.globalCanID); }
            catch (Exception ex) { ShowNotification(ex.Message, NotificationType.Error, 5); }
        }

        /// <summary>
        /// Reads a data record as a number; log also writes it to the traffic list. A record the
        /// driver cannot give as a whole number, or does not know, reads as 0, as in ReadValue.
        /// </summary>
        private uint UdsReadDID(string id, bool log)
        {
            string text;
            try { text = UdsUtilities.ReadCommand(id, deviceModel.globalCanID); }
            catch (Exception ex) { text = string.Empty; if (log) deviceModel.WriteLog(id + ": " + ex.Message, true); }
            uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint value);
            if (log) deviceModel.WriteLog(id + " = " + value, false);
            return value;
        }

        private string UdsReadDIDString(string id, bool log)
        {
            string value = UdsUtilities.ReadCommand(id, deviceModel.globalCanID);
            if (log) deviceModel.WriteLog(id + " = " + value, false);
            return value;
        }

        /// <summary>
        /// Reads every fixed data record once.
        /// </summary>
        private void UdsReadAllDID(bool log)
        {
            foreach (FieldInfo field in typeof(FrameworkVariables.DataIDFixed).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                UdsReadDID((string)field.GetValue(null), log);
        }

        #endregion

        #region logging

        internal static bool IsFileLocked(string path)
        {
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// Starts the log file with its header row; an existing file is replaced.
        /// </summary>
        private void PrepareLogging()
        {
            char separator = Constants.LogSeparator;
            File.WriteAllText(deviceModel.LOGFILENAME, "Time" + separator + "Elapsed" + separator + "Unit" + separator + "Value" + Environment.NewLine);
        }

        /// <summary>
        /// One log row: timestamp, seconds since the start, unit and the device's output value as
        /// the polling last read it, so the log timer's thread never talks to the driver while the
        /// polling does.
        /// </summary>
        private void TakeLogSample()
        {
            if (!logActive) return;
            DateTime now = DateTime.Now;
            char separator = Constants.LogSeparator;
            string row = now.ToString(Strings.LogFileDateTimeFormat(), CultureInfo.InvariantCulture) + separator
                + (now - logStartTime).TotalSeconds.ToString("0.000", CultureInfo.InvariantCulture) + separator
                + deviceModel.UnitsText + separator
                + deviceModel.MeasuredValue.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
            lock (logLock)
            {
                logBuffer += row;
            }
        }

        /// <summary>
        /// Runs on its own thread while logging: appends the buffered rows to the log file at the
        /// logging interval, and the rest when logging stops.
        /// </summary>
        private void LoggingThread()
        {
            string path = deviceModel.LOGFILENAME;
            int interval = deviceModel.LOGGING_INTERVAL;
            bool running = true;
            while (running)
            {
                running = isLogging;
                Thread.Sleep(interval);
                string rows;
                lock (logLock)
                {
                    rows = logBuffer;
                    logBuffer = string.Empty;
                }
                if (rows.Length > 0) File.AppendAllText(path, rows);
            }
        }

        /// <summary>
        /// Stops logging; the logging thread writes what is buffered and ends.
        /// </summary>
        internal void StopActivityLog()
        {
            logActive = false;
            isLogging = false;
            logTimer.Stop();
            updateTimer.Stop();
            mnuMain.IsEnabled = true;
            loggingPanel.btnBackToLive.IsEnabled = true;
            loggingPanel.spMeasTime.IsEnabled = true;
            loggingPanel.spShowValue.IsEnabled = true;
            loggingPanel.spMeasValue.IsEnabled = true;
            loggingPanel.txtLoggingLogInterval.IsReadOnly = false;
            loggingPanel.txtLogFile.IsReadOnly = false;
            mnuMain.EnableMenu(ResourceLoader.LookupString(14401), true);
            deviceModel.SetLoggingActive(false);
            deviceModel.LOGGING_BUTTON_TEXT = ResourceLoader.LookupString(14500);
            deviceModel.STATUS_LEFT = string.Empty;
            deviceModel.GUIColourScheme();
        }

        #endregion

        #region driver events

        /// <summary>
        /// Adds the driver's traffic to the traffic list while traffic is allowed.
        /// </summary>
        internal void OnTrafficReceivedRead(object sender, TrafficEventArgs e)
        {
            if (!deviceModel.TrafficAllowed) return;
            var message = new TrafficMessage { Timestamp = e.Timestamp, Text = e.Text, DataType = e.DataType, Data = MiscModule.EncodeBytes(e.Data) };
            Dispatcher.BeginInvoke(new Action(() => deviceModel.TRAFFIC_MESSAGES.Add(message)));
        }

        /// <summary>
        /// Shows the answer to a setting in the status bar.
        /// </summary>
        private void OnTrafficReceivedSetting(object sender, TrafficEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => ShowStatusMessage(e.Text)));
        }

        /// <summary>
        /// Lights the heartbeat indicator on traffic from the device's buttons.
        /// </summary>
        private void OnTrafficReceivedLedButton(object sender, TrafficEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => Heartbeat.Visibility = Visibility.Visible));
        }

        private void OnTrafficRecieveCanStart(object sender, TrafficEventArgs e)
        {
            deviceModel.IPSTAT = true;
        }

        private void OnTrafficRecieveCanTerminate(object sender, TrafficEventArgs e)
        {
            deviceModel.IPSTAT = false;
        }

        /// <summary>
        /// Adds a received CAN message to the CANopen message list.
        /// </summary>
        internal void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var message = new CanOpenMessage { Timestamp = e.Timestamp, ID = e.ID.ToString("X4"), HexSource = MiscModule.EncodeBytes(e.Data), Type = "RX" };
            message.Content = message.Timestamp.ToString("HH:mm:ss.fff") + " | ID:" + message.ID + " | DATA: " + message.HexSource + " | " + message.Type;
            Dispatcher.BeginInvoke(new Action(() => deviceModel.CANOPEN_MESSAGES.Add(message)));
        }

        /// <summary>
        /// Shows the heartbeat indicator on a message from the device.
        /// </summary>
        internal void HardMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => Heartbeat.Visibility = Visibility.Visible));
        }

        #endregion
    }

    /// <summary>
    /// A message queued for the home page's log.
    /// </summary>
    internal sealed class QueuedMessage
    {
    }
}
