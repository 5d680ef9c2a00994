using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Compression;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Galvevik.Helpers;
using Notifications.Wpf;

namespace Galvevik
{
    public partial class Window1 : MetroWindow
    {
        /// <summary>
        /// Saves the connection details and the device parameters to a settings file chosen by the user.
        /// </summary>
        /// <remarks>The method performs the following actions: - Displays a save file dialog, starting in the
        /// last used folder. - Stores the chosen folder for next time. - Writes the connection type, software
        /// version, date and device parameters to the chosen file. - Updates the UI with progress indicators and
        /// a notification once the file has been written.</remarks>
        private async void Export_to_datalab_Click(object sender, EventArgs e)
        {
            // Polling stays off for the whole export and is resumed once at the end of this
            // method, whether the user saves or cancels or the export fails.
            SetPolling(false);

            string filePath = MiscModule.SettingsFile;
            string defaultFile = MiscDefines.DebugFile;

            System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();

            // Reads the folder saved by the previous export under the same name, key and section
            // used by the store after the dialog closes.
            saveDialog.InitialDirectory = MiscModule.ReadXMLFile(filePath, @"LastFilePath", MiscModule.DefaultSaveFolder + defaultFile, ResourceLoader.LookupString(9330));
            saveDialog.FileName = defaultFile;
            saveDialog.Filter = Strings.Window1CSVFiles;
            saveDialog.FilterIndex = 1;
            // Restores the process's current directory after the dialog closes, so browsing does
            // not change later relative paths.
            saveDialog.RestoreDirectory = true;
            // On cancel nothing is written and the method goes straight to resuming polling.
            if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ShowOverlay();

                // Passing false gives the dialog no cancel button, so an export cannot be
                // interrupted once started.
                var progressDialog = await this.ShowProgressAsync(
                    Strings.ExportPleaseWait,
                    Strings.ExportBusyExcel,
                    false,
                    settings: null);

                progressDialog.Maximum = 100;
                // set text representing progress
                progressDialog.SetProgress(0);
                await Task.Delay(125);

                // try to write - if we encounter a bug then just give up and throw away the error
                using (saveDialog)
                {
                    try
                    {
                        // The folder must be stored before filePath is replaced by the chosen path,
                        // because this store uses the original settings name.
                        MiscModule.CreateXMLFile(filePath, @"LastFilePath", Path.GetDirectoryName(saveDialog.FileName), ResourceLoader.LookupString(9330));
                    }
                    catch (Exception)
                    { }
                    filePath = saveDialog.FileName;
                }

                // A failed step closes the overlay and the progress dialog and is shown to the
                // user.
                try
                {
                string valueFormat = ResourceLoader.LookupString(10215);
                Version version = Assembly.GetExecutingAssembly().GetName().Version;

                // Split out base characteristics
                string port = string.Empty;
                // Five protocols are written as the port unchanged, one is mapped to a different
                // value, and any other protocol throws before anything is written to the file.
                string protocol = appProt.Protocol;
                if (protocol == ResourceLoader.LookupString(10225)
                    || protocol == ResourceLoader.LookupString(8572)
                    || protocol == ResourceLoader.LookupString(8458)
                    || protocol == ResourceLoader.LookupString(8460)
                    || protocol == ResourceLoader.LookupString(8474))
                {
                    port = protocol;
                }
                else if (protocol == ResourceLoader.LookupString(8486))
                {
                    port = ResourceLoader.LookupString(8498);
                }
                else
                {
                    throw new Exception("appProt.Port Type Unknown - Defaulting");
                }

                string infoSection = ResourceLoader.LookupString(8446);
                MiscModule.CreateXMLFile(filePath, ResourceLoader.LookupString(8406), port, infoSection);
                MiscModule.CreateXMLFile(filePath, ResourceLoader.LookupString(8328), string.Format(ResourceLoader.LookupString(8355), version.Major, version.Minor), infoSection);
                // A fixed pattern with invariant culture puts the day first with dashes, whatever
                // the machine's regional settings.
                MiscModule.CreateXMLFile(filePath, ResourceLoader.LookupString(8367), DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture), infoSection);

                await StepProgress(progressDialog, EmbeddedTables.GetDouble(14));

                int progressDivisor = 1;
                await StepProgress(progressDialog, EmbeddedTables.GetInt(126) / progressDivisor);

                MiscModule.CreateXMLFile(filePath, ResourceLoader.LookupString(8268), appProt.VERS.ToString(""), ResourceLoader.LookupString(8280));
                // In each call the first id is the section and the rest are keys; sections 8280
                // and 8253 are each filled across two calls.
                StoreParameters(filePath, valueFormat, 8280, 8297);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(39) / progressDivisor);

                StoreParameters(filePath, valueFormat, 8280, 8304, 8194, 8197, 8226, 8229);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(147) / progressDivisor);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(151) / progressDivisor);

                StoreParameters(filePath, valueFormat, 8253, 8250, 8965, 8972, 9002, 9008, 9013, 9021, 8926, 8931, 8932, 8941, 8955, 8833, 8849, 8863, 8879);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(44) / progressDivisor);

                StoreParameters(filePath, valueFormat, 8253, 8885, 8771, 8777, 8792, 8806, 8812, 8826, 8704);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(189) / progressDivisor);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(162) / progressDivisor);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(230) / progressDivisor);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(27) / progressDivisor);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(19) / progressDivisor);
                await StepProgress(progressDialog, EmbeddedTables.GetInt(125) / progressDivisor);

                HideOverlay();
                await progressDialog.CloseAsync();

                ShowNotification(Strings.DataHasBeenExporterdTo + Path.GetFileName(filePath) + Strings.fileWasSuccessfullyCreated, NotificationType.Success, 5);
                }
                catch (Exception ex)
                {
                    HideOverlay();
                    await progressDialog.CloseAsync();
                    ShowNotification(ex.Message, NotificationType.Error, 5);
                }
            }

            ResumePolling();
        }

        /// <summary>
        /// Writes the named device parameters to the given section of the settings file.
        /// </summary>
        private void StoreParameters(string fileName, string format, int sectionId, params int[] keyIds)
        {
            // The section is looked up once per call; keys are written in the order given, and an
            // empty key list writes nothing.
            string section = ResourceLoader.LookupString(sectionId);
            foreach (int keyId in keyIds)
            {
                string key = ResourceLoader.LookupString(keyId);
                // Invariant culture keeps the decimal separator a dot regardless of the machine's
                // locale.
                MiscModule.CreateXMLFile(fileName, key, deviceModel.ReadValue(key, false).ToString(format, CultureInfo.InvariantCulture), section);
            }
        }

        /// <summary>
        /// Sets the progress dialog to the given value and gives the UI a moment to show it.
        /// </summary>
        private static async Task StepProgress(ProgressDialogController progressDialog, double value)
        {
            progressDialog.SetProgress(value);
            // The writes run synchronously on the UI thread, so these short waits are where the
            // window gets to redraw the progress bar.
            await Task.Delay(125);
        }

        /// <summary>
        /// Shows an informational message dialog while the main window is covered.
        /// </summary>
        private async Task ShowMessage()
        {
            ShowOverlay();

            // Affirmative shows a single button; the overlay stays until the user dismisses the
            // dialog.
            await this.ShowMessageAsync(ResourceLoader.LookupString(9539), ResourceLoader.LookupString(9730), MessageDialogStyle.Affirmative, null);

            HideOverlay();
        }
    }
}
