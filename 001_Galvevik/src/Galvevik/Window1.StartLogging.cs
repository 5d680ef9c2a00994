/*
 * Starts a logging session: it checks the target log file, lets the user confirm use of an
 * existing file, runs PrepareLogging on the dispatcher, then locks the logging controls, resets
 * the log state and starts the timers and a separate LoggingThread. When the connection mode
 * equals one looked-up string, CAN traffic is first switched on for a derived identifier. Each
 * early exit returns before any state or control changes.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Markup;
using System.Windows.Threading;
using Compression;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;

namespace Galvevik
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : MetroWindow, IComponentConnector
    {
        internal async void StartLogging ( )
        {
            // A null or empty file name stops here with a warning, and nothing else runs.
            if (( string.IsNullOrEmpty ( deviceModel.LOGFILENAME )))
            {
                 ShowNotification ( ResourceLoader.LookupString ( 14776 ) , NotificationType.Warning , EmbeddedTables.GetInt ( 42 ) ) ;
                return;
            }
            if (( File .  Exists ( deviceModel.LOGFILENAME ) ))
            {
                // A file held open elsewhere is reported by name, and the session does not start.
                if (( IsFileLocked ( deviceModel.LOGFILENAME ) ))
                {
                     ShowNotification ( ResourceLoader.LookupString ( 14687 ) + deviceModel.LOGFILENAME + ResourceLoader.LookupString ( 14598 ) , NotificationType.Error , EmbeddedTables.GetInt ( 42 ) ) ;
                    return;
                }
                MetroDialogSettings dialogSettings=new MetroDialogSettings {AffirmativeButtonText= ResourceLoader.LookupString ( 14631 ) , NegativeButtonText= ResourceLoader.LookupString ( 14635 )};
                 // The overlay covers the window only while the confirmation dialog is open.
                 // Choosing the negative button abandons the start.
                 ShowOverlay ( ) ;
                MessageDialogResult result= await this. ShowMessageAsync (ResourceLoader.LookupString ( 14638 ), ResourceLoader.LookupString ( 14654 ) + deviceModel.LOGFILENAME + ResourceLoader.LookupString ( 14532 ), MessageDialogStyle.AffirmativeAndNegative, dialogSettings) ;
                 HideOverlay () ;
                if (result== MessageDialogResult. Negative)
                {
                    return;
                }
            }
            // Awaiting the dispatcher operation runs PrepareLogging at background priority on the
            // UI thread. The method resumes only after PrepareLogging finishes, so preparation is
            // complete before the timers and the thread start.
            await  Dispatcher. BeginInvoke ( new Action( PrepareLogging ) , DispatcherPriority. Background ) ;
            if (( deviceModel.ConnectionMode == ResourceLoader.LookupString ( 14582 ) ))
            {
                // Shift binds more loosely than addition, so the sum is shifted. For example, an
                // identifier of 3 plus an offset of 2 gives 5 << 1 = 10.
                uint canId = deviceModel.globalCanID + ( uint ) EmbeddedTables.GetInt ( 206 ) << 1 ;
                 deviceModel.SetCanTraf( canId, true) ;
            }
            deviceModel.STATUS_LEFT = ResourceLoader.LookupString ( 14590 ) ;

            mnuMain.IsEnabled = false ;
            loggingPanel.btnBackToLive.IsEnabled = false ;
            loggingPanel.loggingTime.IsChecked = false ;
            loggingPanel.spMeasTime.IsEnabled = false ;
            loggingPanel.loggingValue.IsChecked = false ;
            loggingPanel.spShowValue.IsEnabled = false ;
            loggingPanel.loggingCursor.IsChecked = false ;
            loggingPanel.spMeasValue.IsEnabled = false ;
            loggingPanel.txtLoggingLogInterval.IsReadOnly = true ;
            loggingPanel.txtLogFile.IsReadOnly = true ;
            // The start time, the empty buffer and both flags are set before any timer or the
            // logging thread starts.
            logStartTime = DateTime.Now ;
            logBuffer = string.Empty ;
            isLogging = true ;
            logActive = true ;
            // The five-argument TimeSpan takes milliseconds last, so the table value is the update
            // period in milliseconds.
            updateTimer.Interval = new TimeSpan ( 0 , 0 , 0 , 0 , EmbeddedTables.GetInt ( 126 ) ) ;
            updateTimer.Start ( ) ;
            sampleTimer.SetInterval ( EmbeddedTables.GetInt ( 46 ) ) ;
            logTimer.SetInterval ( deviceModel.LOGGING_INTERVAL ) ;
            logTimer.Start ( ) ;
            logStatusText = ResourceLoader.LookupString ( 14491 ) ;
            new Thread ( new ThreadStart ( LoggingThread ) ).Start ( ) ;
            deviceModel.SetLoggingActive ( true ) ;
            deviceModel.LOGGING_BUTTON_TEXT = ResourceLoader.LookupString ( 14516 ) ;
            mnuMain.EnableMenu ( ResourceLoader.LookupString ( 14401 ) , false ) ;
        }
    }
}
