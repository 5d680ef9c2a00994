using System;
using System.IO;

namespace Galvevik
{
    /// <summary>
    /// The window's texts, file filters and formats.
    /// </summary>
    internal static class Strings
    {
        internal const string DataHasBeenExporterdTo = "Data has been exported to ";
        internal const string fileWasSuccessfullyCreated = ", the file was successfully created.";
        internal const string ExportPleaseWait = "Please wait";
        internal const string ExportBusyExcel = "Exporting the device data...";
        internal const string Window1CSVFiles = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";

        internal static string CheckedAppDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar;
        }

        internal static string CloseSoftware_Btn() { return "Close"; }

        internal static string ShutdownCancel_Btn() { return "Cancel"; }

        internal static string ShutdownHeader() { return "Close the software"; }

        internal static string ShutdownMessage() { return "Do you want to close the software?"; }

        internal static string DataLogHeaderTitle() { return "Data log: "; }

        internal static string DataLogLoadFilter() { return "Data log (*.csv)|*.csv|All files (*.*)|*.*"; }

        /// <summary>
        /// The Name of the data log page (EntryGraphScreen), as ActivePage holds it.
        /// </summary>
        internal static string DataLogPageName() { return "NameGraphView"; }

        internal static string LoadAnotherBtnLabel() { return "Load another log file"; }

        /// <summary>
        /// Timestamp format of the first column of a log file, written by LoggingThread and read
        /// by OnLoadLog.
        /// </summary>
        internal static string LogFileDateTimeFormat() { return "yyyy-MM-dd HH:mm:ss.fff"; }

        /// <summary>
        /// The tile that shows help: the information page's tile, named by its page key.
        /// </summary>
        internal static string MenuName_HELP() { return Compression.ResourceLoader.LookupString(14372); }

        internal static string RateChange() { return "The data rate has changed, restarting communication..."; }
    }
}
