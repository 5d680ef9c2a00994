/*
 * Event handlers for the main window: loading a saved data log into the chart, confirming and
 * carrying out shutdown, reacting to menu selection and restarting communication after a data-rate
 * change. OnLoadLog stops the window's timers, pauses the live view and rebuilds the chart's first
 * series from the file, using LogPoint to turn each row into a point. OnClosing cancels the close,
 * asks the user, and on confirmation saves the window layout to the settings file and ends the
 * process itself. AppSettingsChanged starts RestartCommunication on a separate thread and awaits
 * the device before clearing its restart flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Security.Principal;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using System.Linq;
using Arction.Wpf.Charting.SeriesXY;
using MahApps.Metro.Controls;
using Arction.Wpf.Charting.Views.ViewXY;
using Arction.Wpf.Charting;
using System.Windows.Controls.Primitives;
using Galvevik.Helpers;
using Galvevik.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace Galvevik
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : MetroWindow
    {

        /// <summary>
        /// Cancelling the file dialog returns before any timer, status bar or chart state changes.
        /// Once a file is picked the live view stays paused even if loading then fails.
        /// </summary>
        internal async void OnLoadLog(object sender, RoutedEventArgs e)
        {
            // If reading FileName fails the path stays empty, ReadAllLines then throws, and the
            // failure dialog below is shown.
            var path = string.Empty;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = Strings.DataLogLoadFilter();
                // FilterIndex is 1-based, so the first entry of the filter string is preselected.
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        path = openFileDialog.FileName;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    return;
                }
            }

            mainStatusBar.LOAD_LOG_BUTTON = Strings.LoadAnotherBtnLabel();
            mainStatusBar.LOAD_ANOTHER_VISIBLE = Visibility.Visible;
            mainStatusBar.CLEAR_CHART_VISIBLE = Visibility.Hidden;
            mainStatusBar.GUIColourScheme();

            // These timers are stopped before the chart series is cleared and refilled from the
            // file, and none of them is restarted in this method.
            _updateIO.Stop();
            _chartTimer.Stop();
            _updateIOSearch.Stop();
            _dataRetrieval.Stop();
            _revisionFlipTimer.Stop();

            ResetViewControls();
            _paused = true;

            if (mainStatusBar.ActivePage == Strings.DataLogPageName())
            {
                mainStatusBar.IO_ACTIVITY_VISIBLE((uint)Visibility.Visible, true);
            }           
            
            // A one-element array is reused for every row, because AddPoints takes an array of
            // points.
            var logData = new SeriesPoint[1];

                try
                {
                    // A locked or unreadable file throws here, before the chart is touched.
                    var allLines = System.IO.File.ReadAllLines(path).ToList();
                    // This first pass only parses each row, skipping the header line, so a
                    // malformed row throws while the previous chart content is still intact.
                    foreach (var row in allLines.Skip(1).ToList())
                    {
                        logData[0] = LogPoint(row, dataChart.capDataViewer.ViewXY.XAxes[0]);
                    }

                    dataChart.capDataViewer.BeginUpdate();
                    // Turning off DropOldSeriesData keeps every loaded point rather than letting
                    // the view discard older ones.
                    dataChart.capDataViewer.ViewXY.DropOldSeriesData = false;
                    dataChart.capDataViewer.ViewXY.XAxes[0].ZoomingEnabled = true;
                    // Clearing the series removes any earlier live or loaded data before the log
                    // points are added.
                    dataChart.capDataViewer.ViewXY.PointLineSeries[0].Clear();
                    dataChart.capDataViewer.ViewXY.PointLineSeries[0].LineStyle.Width = 1.5f;
                    dataChart.capDataViewer.ViewXY.PointLineSeries[0].LineStyle.AntiAliasing = LineAntialias.None;
                    dataChart.capDataViewer.ViewXY.XAxes[0].ValueType = AxisValueType.DateTimeUnspecified;

                    // Second pass over the same rows, now adding each parsed point to the series
                    // in file order.
                    foreach (var row in allLines.Skip(1).ToList())
                    {
                        logData[0] = LogPoint(row, dataChart.capDataViewer.ViewXY.XAxes[0]);

                        dataChart.capDataViewer.ViewXY.PointLineSeries[0].AddPoints(logData, false);
                    }

                    // The axis range is set to the first and last timestamps, so the whole log is
                    // in view; for example axis values 100 and 400 give a viewRange of 300.
                    dataChart.capDataViewer.ViewXY.PointLineSeries[0].GetXMinMax(out XAxisMin, out XAxisMax);
                    dataChart.capDataViewer.ViewXY.XAxes[0].Minimum = XAxisMin;
                    dataChart.capDataViewer.ViewXY.XAxes[0].Maximum = XAxisMax;
                    dataChart.capDataViewer.ViewXY.XAxes[0].SetRange(XAxisMin, XAxisMax);
                    viewRange = XAxisMax - XAxisMin;

                    // With scrolling off, the X axis keeps the fixed range set above.
                    dataChart.capDataViewer.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.None;

                    dataChart.capDataViewer.ViewXY.YAxes[0].Fit(128, out var _, true, true);

                    // The fitted Y limits are kept in YAxisMin and YAxisMax after Fit has adjusted
                    // the axis.
                    YAxisMin = dataChart.capDataViewer.ViewXY.YAxes[0].Minimum;
                    YAxisMax = dataChart.capDataViewer.ViewXY.YAxes[0].Maximum;

                    dataChart.capDataViewer.EndUpdate();

                    dataChart.VisualizeData(true);

                    // The chart title is the log header text followed by the full file path.
                    dataChart.capDataViewer.Title.Text = $"{Strings.DataLogHeaderTitle()}{path}";
                    // The pause button is hidden while a loaded log is shown.
                    dataChart.btnPauseChart.Visibility = Visibility.Hidden;                    
                }
                catch (Exception)
                {
                    // Any failure, whether in reading, parsing or charting, ends up here with a
                    // single OK dialog.
                    var logMetroSettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = "OK"
                    };

                    // ClearText and UpdateText bracket the dialog here, as they do around the
                    // shutdown dialog.
                    ClearText();

                    await DialogManager.ShowMessageAsync(this, "NOT LOADED", $"DSC Toolkit could not load the log data file. '{Path.GetFileName(path)}' ", MessageDialogStyle.Affirmative, logMetroSettings);

                    UpdateText();
                }
        }

        /// <summary>
        /// One log file row as a point on the given time axis: column 0 is the timestamp and column
        /// 3 the measurement; a bad timestamp or measurement throws.
        /// </summary>
        internal static SeriesPoint LogPoint(string row, Arction.Wpf.Charting.Axes.AxisX axis)
        {
            // Column 0 must match the log date format exactly and column 3 must be a number in
            // invariant culture. A row with fewer than four fields throws, which in OnLoadLog
            // makes the whole file fail to load.
            var columns = row.Split(new char[] { Constants.LogSeparator });
            var tempStamp = DateTime.ParseExact(columns[0], Strings.LogFileDateTimeFormat(), CultureInfo.InvariantCulture);
            var tempMeasure = Convert.ToDouble(columns[3], CultureInfo.InvariantCulture);
            return new SeriesPoint(axis.DateTimeToAxisValue(tempStamp), tempMeasure);
        }

        /// <summary>
        /// Because this handler is async void, e.Cancel must be set before the first await; the
        /// window reads it as soon as the handler yields.
        /// </summary>
        private async void OnClosing(object sender, CancelEventArgs e)
        {
            // A close already cancelled by another handler is left alone.
            if (!e.Cancel)
            {
                // While Shutdown is false every close request is cancelled here, and a confirmed
                // shutdown ends the process through Environment.Exit instead.
                e.Cancel = !Shutdown;

                if (e.Cancel)
                {
                    var dlgSettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = Strings.CloseSoftware_Btn(),
                        NegativeButtonText = Strings.ShutdownCancel_Btn(),
                        AnimateShow = false,
                        AnimateHide = true
                    };

                    ClearText();
                    var result = await DialogManager.ShowMessageAsync(this, Strings.ShutdownHeader(), Strings.ShutdownMessage(), MessageDialogStyle.AffirmativeAndNegative, dlgSettings);
                    Shutdown = (result == MessageDialogResult.Affirmative);

                    if (Shutdown)
                    {
                        // Remember the window layout for next run
                        _closing = true;

                        // The second grid column counts as expanded when its width is greater than
                        // zero; a width of 0 stores IS_NO.
                        var colWidth = MainViewGrid.ColumnDefinitions[1].Width;
                        var expand = colWidth.Value > 0;

                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.WindowHeightKey, this.Height.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficHeightKey, mainStatusBar.TrafficHeight.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.WindowWidthKey, this.Width.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficLeftKey, this.Left.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficTopKey, this.Top.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficPositionYKey, mainStatusBar.TrafficPositionY.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficPositionXKey, mainStatusBar.TrafficPositionX.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficWidthKey, mainStatusBar.TrafficWidth.ToString(), MiscModule.SettingsFile);
                        Compression.IniFile.WriteValue(Constants.TrafficSection, Constants.TrafficExpandKey, expand ? Constants.IS_YES : Constants.IS_NO, MiscModule.SettingsFile);

                        // Activity logging is stopped before the timers and the device are shut
                        // down.
                        if (mainStatusBar.IsLoggingActive())
                        {
                            StopActivityLog();
                        }

                        SetDateTimeUpdate(false);

                        // Stop timers
                        _updateIO.Stop();
                        _updateIOSearch.Stop();
                        _dataRetrieval.Stop(); 
                        _chartTimer.Stop();

                        Task.WaitAll();

                        // A failing disconnect is ignored so the exit still goes ahead.
                        try
                        {
                            canDevice.Disconnect();
                            this.canDevice = null;
                        }
                        catch (Exception)
                        {
                        }

                        dataChart.capDataViewer = null;

                        MiscModule.LogParameterFailure(Constants.RestartCode, true);

                        try
                        {
                            // Environment.Exit ends the process, so nothing after it runs on the
                            // confirmed path.
                            Environment.Exit(0);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // Reached only when the user chose the cancel button and the window stays
                    // open.
                    UpdateText();
                }
            }
        }
        /// <summary>
        /// Whether the menu is available is decided by ChangeLanguagePage. An available menu is
        /// re-selected, and otherwise the status bar shows the menu's title and description.
        /// </summary>
        private async void OnMenuSelecting(object sender, Galvevik.Controls.MaMenu.MenuEventArgs e)
        {
            var currentMenu = mnuMain.CurrentMenu;
            var isAvailable = false;

            // An exception from ChangeLanguagePage is treated as the menu being unavailable.
            try
            {
                isAvailable = await ChangeLanguagePage(e.name);
            }
            catch (Exception)
            {

            }

            if (isAvailable)
            {
                mnuMain.SelectMenu(mnuMain.CurrentMenu);
            }
            else
            {
                mainStatusBar.MenuTitle = e.title;
                // For the help menu the description is replaced by the checked app data path
                // followed by the device name.
                mainStatusBar.MenuDescription = (e.name == Strings.MenuName_HELP()) ? Strings.CheckedAppDataPath() + canDevice.Name() : e.description;
            }
        }

        private async void AppSettingsChanged(object sender, RoutedEventArgs e)
        {
            // A restart happens only when the data rate changed and a driver is connected, as the
            // wait below ends only when the driver reports connected. The flag is cleared at the
            // end, so the next settings event does not restart again.
            if (mainStatusBar.RateChanged && mainStatusBar.CONNECTION_TYPE != "")
            {
                mnuMain.MenuRestartRequired = true;

                mainStatusBar.RestartPending = true;
                SetDateTimeUpdate(false);
                // RestartCommunication runs on its own thread while this handler awaits
                // WaitForDeviceAsync, so the UI thread is not blocked.
                new Thread(new ThreadStart(RestartCommunication)).Start();
                ShowStatusMessage(Strings.RateChange());
                await WaitForDeviceAsync(Constants.RestartCode);

                mainStatusBar.RestartPending = false;
                // After the device is back, the global mask is set to the configuration-read value
                // before the restart flags are cleared.
                mainStatusBar.GlobalMask = (int)MetaBitMask.GlobalMask.MaskGlobalConfigRead;
                mnuMain.MenuRestartRequired = false;
                mainStatusBar.RateChanged = false;

                // Chart settings are applied again once communication has restarted at the new
                // rate.
                ChartSettings();
            }
        }
    }
}
