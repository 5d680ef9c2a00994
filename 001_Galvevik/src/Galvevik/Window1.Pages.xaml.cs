/*
 * Swaps the page shown in the main content grid for the one whose localized name is passed in, and
 * runs the setup or teardown that page needs. Every call first resets the chart option flags and,
 * for any page but the graph page, stops the three background workers. The matching case then
 * replaces MainSection's children, binds the shared SettingViewModel, localizes the page and sets
 * its title pair. The LearnForm case also tears down the CAN connection and sets
 * GoingToLoadLoggingFile, which the graph page reads to choose between showing a log file and
 * plotting live. The header is refreshed last.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Arction.Wpf.Charting;
using Compression;
using MahApps.Metro.Controls;
using Galvevik.Helpers;

#endregion

namespace Galvevik;

/// <summary>
/// Interaction logic for Window1.xaml
/// </summary>
public partial class Window1 : MetroWindow
{
    /// <summary>
    /// Returns true only when the LED-code page's address prompt is left blank, gets a different
    /// number or gets text that does not parse. In those cases no page is switched and the header
    /// is not refreshed, though the resets at the top have already run. Every other path returns
    /// false, including a name that no case matches. Because each case compares page against a
    /// lookup in order, the first matching case wins.
    /// </summary>
    public async Task<bool> ChangeLanguagePage(string page)
    {
        #region ChangeThemeMode

        // On every call, before any page-specific check, these lines leave ChartColor true and the
        // limit, measure and cursor flags false.
        SettingViewModel.ChartColor = false;
        SettingViewModel.ChartLimits = false;
        SettingViewModel.ChartColor = true;
        SettingViewModel.ChartMeasureX = false;
        SettingViewModel.ChartMeasureY = false;
        SettingViewModel.ChartShowCursor = false;

        // The graph page is excluded because its own case decides whether to start the workers
        // (live mode) or keep them stopped (log-file mode). ApplyAppMode runs here for every other
        // page, even one that is already shown.
        if (page != ResourceLoader.LookupString(14414))
        {
            _workerIdenLock.Stop();
            _workerLearnHardware.Stop();
            _workerLearnSoftware.Stop();
            ApplyAppMode();
        }

        TreeHelper.GetChildObjects(TreeHelper.FindChild<ResizeGrip>(this, null), false);
        SwitchingToHome = false;
        #endregion

        // Each case follows one pattern. It pins MainSection to cell 0,0. If the wanted page is
        // already its child, it breaks without rebuilding, so repeated clicks keep that page's
        // state. Otherwise it clears, binds, adds, localizes and sets the title pair.
        switch (page)
        {
            case string _ when page == ResourceLoader.LookupString(14426):
                // The info screen's tab is reset before the LearnForm check, so this happens even
                // when the LearnForm is already shown.
                if (MainSection.Children.Contains(EntryInfoScreen))
                    EntryInfoScreen.CanMessageTab.SelectedIndex = 0;
                AwaitingReconnecting = false;
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                // When this page is already shown, SwitchingToHome stays false as set above and
                // none of the teardown below runs again.
                if (MainSection.Children.Contains(LearnForm))
                    break;
                SwitchingToHome = true;
                ToggleNavigation(true);
                MiscModule.LogParameterFailure(EmbeddedTables.GetInt(125), true);
                SettingViewModel.ToggleButton(false);
                MainSection.Children.Clear();
                LearnForm.DataContext = SettingViewModel;
                MainSection.Children.Add(LearnForm);
                LanguageUIChange(LearnForm.Name);
                PageTitle = MenuNames.MenuText19;
                PageSubtitle = MenuNames.MenuText20;
                _workerIdenLock.Stop();
                _workerLearnHardware.Stop();
                _workerLearnSoftware.Stop();
                GetColectorDataTimerUpdate.Stop();
                // Disconnects a connected driver first (the CAN drivers throw on a Disconnect before
                // their first connect) and clears the connection as SelectDriver does, so the
                // polling stops reading; then detaches every traffic and message handler, so a
                // later connection does not call these handlers twice.
                if (_canOpen != null)
                {
                    if (SettingViewModel.CONNECTION_TYPE != "")
                        _canOpen.Disconnect();
                    // Clearing CONNECTION_TYPE here means a second call finds it empty and skips
                    // Disconnect.
                    SettingViewModel.Protocol = SettingViewModel.ConnectionMode = SettingViewModel.CONNECTION_TYPE = "";
                    // Each pass removes at most one subscription of each traffic handler and at
                    // most six each of OnMessageReceived and HardMessageReceived. A handler
                    // attached more often than the loop count times those amounts would not be
                    // fully detached.
                    for (var i = 0; i < EmbeddedTables.GetInt(128); i++)
                    {
                        _canOpen.OnTrafficReceived -= OnTrafficReceivedRead;
                        _canOpen.OnTrafficReceived -= OnTrafficReceivedSetting;
                        _canOpen.OnTrafficReceived -= OnTrafficReceivedLedButton;
                        _canOpen.OnTrafficReceived -= OnTrafficRecieveCanTerminate;
                        _canOpen.OnTrafficReceived -= OnTrafficRecieveCanStart;
                        _canOpen.OnMessageReceived -= OnMessageReceived;
                        _canOpen.OnMessageReceived -= OnMessageReceived;
                        _canOpen.OnMessageReceived -= OnMessageReceived;
                        _canOpen.OnMessageReceived -= OnMessageReceived;
                        _canOpen.OnMessageReceived -= OnMessageReceived;
                        _canOpen.OnMessageReceived -= OnMessageReceived;
                        _canOpen.OnMessageReceived -= HardMessageReceived;
                        _canOpen.OnMessageReceived -= HardMessageReceived;
                        _canOpen.OnMessageReceived -= HardMessageReceived;
                        _canOpen.OnMessageReceived -= HardMessageReceived;
                        _canOpen.OnMessageReceived -= HardMessageReceived;
                        _canOpen.OnMessageReceived -= HardMessageReceived;
                    }

                    // These run only when a driver exists; otherwise the traffic list and the
                    // traffic window are left as they are.
                    SettingViewModel.TRAFFIC_MESSAGES.Clear();
                    _windowTraffic?.Close();
                }

                // Restores tare, the NET and HOLD flags and the logging interval to table values,
                // so the next session starts from them rather than from the last session's values.
                SettingViewModel.GlobalTareValue = EmbeddedTables.GetFloat(8);
                SettingViewModel.INFO_NET = false;
                SettingViewModel.INFO_HOLD = false;
                SettingViewModel.LOGGING_INTERVAL = EmbeddedTables.GetInt(44);
                GlobalIDFirst = false;
                // From now on, the next time the graph page is built it loads and shows a file
                // instead of plotting live, and the workers stay stopped.
                GoingToLoadLoggingFile = true;
                ToggleWindowState(true);
                // Re-enables the menu entry for the graph page, the same name compared at the top
                // of the method.
                mnuMain.EnableMenu(ResourceLoader.LookupString(14414), true);
                MiscModule.LogParameterFailure(EmbeddedTables.GetInt(124), true);
                btnResetConnection.Width = EmbeddedTables.GetDouble(5);
                SettingViewModel.STATUS_LEFT = ResourceLoader.LookupString(15348);
                // The heartbeat indicator is hidden along with the connection teardown above.
                Heartbeat.Visibility = Visibility.Hidden;
                break;
            case string _ when page == ResourceLoader.LookupString(14435):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryTerminalScreen))
                    break;
                MainSection.Children.Clear();
                EntryTerminalScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryTerminalScreen);
                LanguageUIChange(EntryTerminalScreen.Name);
                PageTitle = MenuNames.MenuText21;
                PageSubtitle = MenuNames.MenuText22;
                // The CAN traffic filter is set only when port selection 3 is active. The ID is
                // the global CAN ID plus a table offset, shifted left one bit; for example, a sum
                // of 0x25 becomes 0x4A. The arithmetic is uint and wraps silently on overflow in
                // unchecked code.
                if (SettingViewModel.SELECTED_COMPORT == 3)
                {
                    var globalId = (SettingViewModel.globalCanID + (uint)EmbeddedTables.GetInt(206)) << 1;
                    SettingViewModel.SetCanTraf(globalId, true);
                }

                // Runs only when the terminal page is newly shown. Because this page also passed
                // the check at the top, ApplyAppMode runs twice on such a call.
                ApplyAppMode();
                break;
            case string _ when page == ResourceLoader.LookupString(14440):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryExpertScreen))
                    break;
                MainSection.Children.Clear();
                EntryExpertScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryExpertScreen);
                LanguageUIChange(EntryExpertScreen.Name);
                PageTitle = MenuNames.MenuText08;
                PageSubtitle = MenuNames.MenuText07;
                break;
            case string _ when page == ResourceLoader.LookupString(14462):
                // The confirmation is asked once: after a matching answer GlobalIDFirst stays true
                // and later visits skip the prompt. When USR9 rounds to zero or below, no prompt
                // is shown and the flag stays false, so the check repeats on the next visit.
                if (!GlobalIDFirst)
                {
                    // Math.Round rounds halves to even, so 12.5 gives 12 and 13.5 gives 14.
                    // Convert.ToInt32 throws OverflowException for a value outside the int range.
                    var address = Convert.ToInt32(Math.Round(SettingViewModel.USR9));
                    if (address > 0)
                    {
                        BlinkingStandby(string.Format(ResourceLoader.LookupString(15260), address));
                        var inputSaveToAddress = await BlinkingSave();
                        // A null, empty or all-space answer counts as cancel: the method returns
                        // true and the current page stays.
                        if (inputSaveToAddress == null || inputSaveToAddress.Trim() == "")
                            return true;
                        // int.TryParse accepts surrounding spaces, so " 12 " matches address 12.
                        // For address 12, both "13" and "abc" show the wrong-address message and
                        // cancel the switch.
                        if (int.TryParse(inputSaveToAddress, out var save_to_address))
                        {
                            if (address != save_to_address)
                            {
                                await BlinkingSaveToAddress();
                                return true;
                            }

                            GlobalIDFirst = true;
                        }
                        else
                        {
                            await BlinkingSaveToAddress();
                            return true;
                        }
                    }
                }

                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryLedCodeScreen))
                    break;
                MainSection.Children.Clear();
                EntryLedCodeScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryLedCodeScreen);
                LanguageUIChange(EntryLedCodeScreen.Name);
                PageTitle = MenuNames.MenuText02;
                PageSubtitle = MenuNames.MenuText03;
                break;
            case string _ when page == ResourceLoader.LookupString(14352):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntrySettingScreen))
                    break;
                MainSection.Children.Clear();
                EntrySettingScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntrySettingScreen);
                LanguageUIChange(EntrySettingScreen.Name);
                PageTitle = MenuNames.MenuText04;
                PageSubtitle = MenuNames.MenuText05;
                break;
            case string _ when page == ResourceLoader.LookupString(14449):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryDebugScreen))
                    break;
                MainSection.Children.Clear();
                // Unlike most pages, no DataContext is assigned here, so the debug screen keeps
                // whatever context it already has or inherits.
                MainSection.Children.Add(EntryDebugScreen);
                LanguageUIChange(EntryDebugScreen.Name);
                PageTitle = MenuNames.MenuText18;
                PageSubtitle = MenuNames.MenuText17;
                break;
            case string _ when page == ResourceLoader.LookupString(14360):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryCanStopScreen))
                    break;
                MainSection.Children.Clear();
                // As with the debug screen, no DataContext is assigned for this page.
                MainSection.Children.Add(EntryCanStopScreen);
                LanguageUIChange(EntryCanStopScreen.Name);
                PageTitle = MenuNames.MenuText16;
                PageSubtitle = MenuNames.MenuText15;
                break;
            case string _ when page == ResourceLoader.LookupString(14414):
                // The log file is read on its own thread while the chart is prepared below. The
                // thread is started on every call, even when the graph page is already shown, and
                // is joined only in the log-file branch.
                Thread thread = new Thread(OnLoggingDataLoad);
                thread.Start();

                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryGraphScreen))
                    break;
                MainSection.Children.Clear();
                EntryGraphScreen.DataContext = SettingViewModel;
                EntryGraphScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryGraphScreen);
                LanguageUIChange(EntryGraphScreen.Name);
                PageTitle = MenuNames.MenuText24;
                PageSubtitle = MenuNames.MenuText23;
                // The chart timer is stopped each time the page is newly built and is started
                // again only in the live branch, so log-file mode shows a still chart.
                UpdateChartLogGraph.Stop();
                CanLogWindowLoaded = true;
                // Uses the same ID rule as the terminal page, but here it depends on the
                // connection type instead of the port number. The live branch repeats it.
                if (SettingViewModel.CONNECTION_TYPE == ResourceLoader.LookupString(15277))
                {
                    uint globalId = (SettingViewModel.globalCanID + (uint)EmbeddedTables.GetInt(206)) << 1;
                    SettingViewModel.SetCanTraf(globalId, true);
                }

                try
                {
                    // The call is queued on the dispatcher at a table-given priority and awaited,
                    // so the slave ID is set before the branch below runs. An exception that
                    // reaches the await is shown to the user, and the page still opens.
                    await Dispatcher.BeginInvoke(new Action(SetAutoModelSlaveID), (DispatcherPriority)EmbeddedTables.GetInt(136), Array.Empty<object>());
                }
                catch (Exception ex)
                {
                    BlinkingStandby(ex.Message);
                }

                if (GoingToLoadLoggingFile)
                {
                    // ALLOW TO LOAD LOG FILE
                    EntryGraphScreen.ToggleTimeAxis(true);
                    // BeginUpdate and EndUpdate batch the settings below into one redraw.
                    // DropOldSeriesData false keeps every point of a long log instead of
                    // discarding the oldest.
                    EntryGraphScreen.ChartScreen.BeginUpdate();
                    EntryGraphScreen.ChartScreen.ViewXY.DropOldSeriesData = false;
                    EntryGraphScreen.ChartScreen.ViewXY.PointLineSeries[0].Clear();
                    EntryGraphScreen.ChartScreen.ViewXY.PointLineSeries[0].AddPoints(new[] { new SeriesPoint(EmbeddedTables.GetDouble(5), EmbeddedTables.GetDouble(5)) }, false);
                    EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].ZoomingEnabled = true;
                    EntryGraphScreen.ChartScreen.ViewXY.PointLineSeries[0].LineStyle.Width = EmbeddedTables.GetFloat(4);
                    EntryGraphScreen.ChartScreen.ViewXY.PointLineSeries[0].LineStyle
                            .AntiAliasing =
                        LineAntialias.None;
                    EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].ValueType = (AxisValueType)EmbeddedTables.GetInt(40);
                    // Minimum and Maximum set the axis limits, and SetRange then sets the visible
                    // span within them. ScrollMode None keeps the view from following new data.
                    EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].Minimum = EmbeddedTables.GetDouble(5);
                    EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].Maximum = EmbeddedTables.GetDouble(14);
                    EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].SetRange(EmbeddedTables.GetDouble(5), EmbeddedTables.GetDouble(29));
                    EntryGraphScreen.ChartScreen.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.None;
                    EntryGraphScreen.ChartScreen.Title.Text = string.Empty;
                    EntryGraphScreen.ChartScreen.EndUpdate();
                    // The file the load thread read replaces the placeholder point.
                    thread.Join();
                    // The Join above makes sure the load thread has finished filling
                    // _tempTotalLogging before ShowLog reads it. A failure while showing the log
                    // is reported to the user, and the page still opens.
                    try
                    {
                        EntryGraphScreen.ShowLog(_tempTotalLogging);
                    }
                    catch (Exception ex)
                    {
                        BlinkingStandby(ex.Message);
                    }

                    // Cleared so the file text is not kept after display and the next load starts
                    // empty.
                    _tempTotalLogging = string.Empty;
                    EntryGraphScreen.SetMeasuringUnit();
                    EntryGraphScreen.btnBackToLive.Visibility = Visibility.Collapsed;
                    SettingViewModel.LOAD_ANOTHER_VISIBLE = Visibility.Visible;
                    // The workers were stopped at the top only for other pages, so log-file mode
                    // stops them here too, together with the collector timer.
                    _workerIdenLock.Stop();
                    _workerLearnHardware.Stop();
                    _workerLearnSoftware.Stop();
                    GetColectorDataTimerUpdate.Stop();
                }
                else
                {
                    // Live mode: the back-to-live button is shown and the chart is reloaded before
                    // the timer and workers start below.
                    EntryGraphScreen.btnBackToLive.Visibility = Visibility.Visible;
                    EntryGraphScreen.ReloadChart();
                    if (SettingViewModel.CONNECTION_TYPE == ResourceLoader.LookupString(15277))
                    {
                        uint globalId = (SettingViewModel.globalCanID + (uint)EmbeddedTables.GetInt(206)) << 1;
                        SettingViewModel.SetCanTraf(globalId, true);
                        // Sent after the traffic filter is set for this device's ID; a refusal is
                        // shown and the page goes on.
                        UpdateSetting(ResourceLoader.LookupString(15285), ResourceLoader.LookupString(15289));
                        MiscModule.LogParameterFailure(EmbeddedTables.GetInt(45), true);
                    }
                    // The chart update timer runs only in live mode, at the measurement rate. It is
                    // stopped above whenever the page is newly shown.
                    ChartSettings();
                    UpdateChartLogGraph.Start();
                    SettingViewModel.LOAD_LOG_BUTTON = ResourceLoader.LookupString(15293);
                    SettingViewModel.LOAD_ANOTHER_VISIBLE = Visibility.Hidden;
                    _logPaused = false;
                    EntryGraphScreen.ToggleTimeAxis(false);
                    // Clears the series and replaces HomeLogging with a new empty queue, so
                    // messages queued before this visit are dropped and plotting starts on an
                    // empty chart. The workers start only after that.
                    EntryGraphScreen.ChartScreen.ViewXY.PointLineSeries[0].Clear();
                    HomeLogging = new ConcurrentQueue<QueuedMessage>();
                    _workerIdenLock.Start();
                    _workerLearnHardware.Start();
                    _workerLearnSoftware.Start();
                }

                break;
            case string _ when page == ResourceLoader.LookupString(14384):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryIdenScreen))
                    break;
                MainSection.Children.Clear();
                EntryIdenScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryIdenScreen);
                LanguageUIChange(EntryIdenScreen.Name);
                PageTitle = MenuNames.MenuText14;
                PageSubtitle = MenuNames.MenuText13;
                // ResetView runs only when the identification page is newly built, so returning to
                // it while it is shown keeps its current view.
                EntryIdenScreen.ResetView();
                break;
            case string _ when page == ResourceLoader.LookupString(15300):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryRemoteOptionsScreen))
                    break;
                MainSection.Children.Clear();
                EntryRemoteOptionsScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryRemoteOptionsScreen);
                LanguageUIChange(EntryRemoteOptionsScreen.Name);
                PageTitle = MenuNames.MenuText27;
                PageSubtitle = MenuNames.MenuText28;
                break;
            case string _ when page == ResourceLoader.LookupString(15318):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntrySensorConfigurationScreen))
                    break;
                MainSection.Children.Clear();
                EntrySensorConfigurationScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntrySensorConfigurationScreen);
                LanguageUIChange(EntrySensorConfigurationScreen.Name);
                PageTitle = MenuNames.MenuText26;
                PageSubtitle = MenuNames.MenuText25;
                break;
            case string _ when page == ResourceLoader.LookupString(14341):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryModbusScreen))
                    break;
                MainSection.Children.Clear();
                EntryModbusScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryModbusScreen);
                LanguageUIChange(EntryModbusScreen.Name);
                PageTitle = MenuNames.MenuText30;
                PageSubtitle = MenuNames.MenuText31;
                break;
            case string _ when page == ResourceLoader.LookupString(15328):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryRemoteAnyRPM))
                    break;
                MainSection.Children.Clear();
                EntryRemoteAnyRPM.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryRemoteAnyRPM);
                LanguageUIChange(EntryRemoteAnyRPM.Name);
                PageTitle = MenuNames.MenuText32;
                PageSubtitle = MenuNames.MenuText33;
                break;
            case string _ when page == ResourceLoader.LookupString(14372):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                if (MainSection.Children.Contains(EntryInfoScreen))
                    break;
                MainSection.Children.Clear();
                EntryInfoScreen.DataContext = SettingViewModel;
                MainSection.Children.Add(EntryInfoScreen);
                LanguageUIChange(EntryInfoScreen.Name);
                PageTitle = MenuNames.MenuText10;
                PageSubtitle = MenuNames.MenuText09;
                break;
            case string _ when page == ResourceLoader.LookupString(15342):
                Grid.SetRow(MainSection, 0);
                Grid.SetColumn(MainSection, 0);
                // Follows the same pattern with an inverted test instead of break. The DS485 tab
                // goes back to the first tab only when the page is newly shown.
                if (!MainSection.Children.Contains(EntryDs485Screen))
                {
                    MainSection.Children.Clear();
                    EntryDs485Screen.DataContext = SettingViewModel;
                    MainSection.Children.Add(EntryDs485Screen);
                    LanguageUIChange(EntryDs485Screen.Name);
                    EntryDs485Screen.Ds485Tab.SelectedIndex = 0;
                    PageTitle = MenuNames.MenuText34;
                    PageSubtitle = MenuNames.MenuText35;
                }

                break;
        }

        // Reached after every break, including pages already shown and names that match no case.
        // Only the early returns of the LED-code prompt skip it.
        UpdateHeader(string.Empty, false);
        return false;
    }
}
