using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;
using Compression;
using static Compression.XmlSettingsReader;

namespace Galvevik
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Runs as an async void click handler. Each await resumes on the WPF dispatcher, so every
        /// UpdateSetting call happens on the UI thread. An exception thrown here is raised on the
        /// dispatcher, not returned to the caller.
        /// </summary>
        internal async void menuItem_Click_1_Import_Data(object sender, RoutedEventArgs e)
        {
            // Report updates are switched off first, before the file dialog, so this also holds
            // when the user cancels or the file is rejected.
            EnableReportUpdates(false);
            // Starts true and is cleared only by the calibration prompt. Paths that never show
            // that prompt keep the default.
            bool importCalibration = true;
            // Starts false and only the factory prompt can set it. Outside factory mode the block
            // of mapped reads is always skipped.
            bool importFactoryValues = false;

            OpenFileDialog openFileDialog = new OpenFileDialog();

            // FilterIndex is 1-based, so 1 selects the first filter pair in the filter string.
            openFileDialog.Filter = GCN(8411);
            openFileDialog.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so later relative paths do not resolve against the folder the user browsed to.
            openFileDialog.RestoreDirectory = true;

            // Cancelling the dialog goes straight to CanClose with no settings touched.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Holds the full path of the chosen file, which every read below passes in.
                string filePath = openFileDialog.FileName;
                // Reads the file's own mode tag. It is compared below against what the running
                // mode expects before any setting changes.
                string fileTag = OpenXmlDoc(filePath, GCN(9007), GCN(9015), GCN(9016));

                // Set to true when the file tag does not match the current mode. True means the
                // import is refused in the else branch near the end.
                bool isRejected = false;

                // Each known mode accepts only files whose tag equals the value it expects. Any
                // mode not listed rejects every file.
                if (FileType.FileVersion == GCN(8902))
                {
                    if (fileTag != GCN(8902))
                    {
                        isRejected = true;
                    }
                }
                else if (FileType.FileVersion == GCN(11773))
                {
                    // In this mode the file tag must equal GCN(11671), not the mode value
                    // GCN(11773) itself.
                    if (fileTag != GCN(11671))
                    {
                        isRejected = true;
                    }
                }
                else if (FileType.FileVersion == GCN(11657))
                {
                    if (fileTag != GCN(11657))
                    {
                        isRejected = true;
                    }
                }
                else
                {
                    // Any other mode value refuses the file outright.
                    isRejected = true;
                }

                // From here on, the file tag is known to match the current mode.
                if (!isRejected)
                {
                    MessageDialogResult result;
                    // Shared by both yes/no prompts, so both show the same two button captions.
                    MetroDialogSettings dialogSettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = GCN(11400),
                        NegativeButtonText = GCN(11404),
                    };

                    // Asked only in factory mode and never in the GCN(11657) mode.
                    if (IsFactory && fileTag != GCN(11657))
                    {
                        ShowOverlay();
                        result = await this.ShowMessageAsync(GCN(11411), GCN(11439), MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
                        // The affirmative answer sets importFactoryValues to true, which enables the four
                        // mapped reads further down. Any other result, including a dismissed
                        // dialog, leaves it false.
                        importFactoryValues = result == MessageDialogResult.Affirmative;
                        HideOverlay();
                    }

                    ShowOverlay();
                    // The GCN(11657) mode has no calibration prompt, and its import path further
                    // down does not consult importCalibration.
                    if (fileTag != GCN(11657))
                    {
                        result = await this.ShowMessageAsync(GCN(11608), GCN(11295), MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
                        // Only the affirmative button keeps calibration import on. The negative
                        // answer skips the calibration block but not the settings read after it.
                        importCalibration = result == MessageDialogResult.Affirmative;
                        HideOverlay();
                    }

                    ShowOverlay();
                    // Passing false makes the progress dialog non-cancellable, so once it opens
                    // the import runs to the end.
                    ProgressDialogController progress = await this.ShowProgressAsync(GCN(12286), GCN(12184), false, null);

                    // SetProgress rejects values outside the dialog's Minimum to Maximum range.
                    // Every value passed below must stay within the Maximum set here.
                    progress.Maximum = EmbeddedTables.GetDouble(6);
                    progress.SetProgress(EmbeddedTables.GetDouble(12));
                    // Awaiting the delay yields to the dispatcher so the dialog and its bar get
                    // drawn. The reads in between are synchronous, so without these awaits the bar
                    // would not repaint until the handler finished.
                    await Task.Delay(EmbeddedTables.GetInt(231));
                    double testDouble = 0;
                    int testInt = 0;
                    string xmlValue;

                    // Every mode except GCN(11657) takes this branch. GCN(11657) files use the
                    // separate key list in the else branch.
                    if (fileTag != GCN(11657))
                    {
                        // These four reads take a value stored under one key in the file and write
                        // it to a setting with a different name. For example, file key GCN(12113)
                        // is written to setting GCN(12144).
                        if (importFactoryValues)
                        {
                            // Every read follows one rule. The value is used only if it differs
                            // from the GCN(9015) passed as the third argument and parses as a
                            // number; otherwise the current setting is kept.
                            xmlValue = OpenXmlDoc(filePath, GCN(12113), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                // int.TryParse accepts only whole numbers, so a fractional value
                                // under these first two keys is skipped. The later reads of the
                                // same target settings accept any double.
                                if (int.TryParse(xmlValue, out testInt))
                                {
                                    // The raw file text is stored, not the parsed number. Input
                                    // that TryParse accepts, such as "+5", "007" or surrounding
                                    // spaces, reaches the setting unchanged.
                                    UpdateSetting(GCN(12144), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12157), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (int.TryParse(xmlValue, out testInt))
                                {
                                    UpdateSetting(GCN(12046), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12067), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                // double.TryParse without a culture argument uses the current
                                // culture, so the decimal and group separators it accepts depend
                                // on the machine's regional settings.
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12084), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10740), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10639), xmlValue);
                                }
                            }
                        }

                        xmlValue = "";

                        // Skipped when the calibration prompt was declined. The reads after this
                        // block still run either way.
                        if (importCalibration)
                        {
                            // In this block the file key and the setting name are the same string,
                            // unlike the four mapped reads above.
                            xmlValue = OpenXmlDoc(filePath, GCN(10574), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10574), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10600), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10600), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10498), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10498), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10519), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10519), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10400), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10400), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(11227), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(11227), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(11248), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(11248), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10925), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10925), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(10934), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(10934), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14301), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14301), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14312), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14312), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14327), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14327), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14211), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14211), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14223), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14223), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14235), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14235), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14247), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14247), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14263), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14263), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(14270), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(14270), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12517), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12517), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12539), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12539), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12433), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12433), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12451), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12451), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12461), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12461), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12468), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12468), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12365), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12365), xmlValue);
                                }
                            }

                            // Progress steps only move the bar and give the dialog time to
                            // repaint. They do not depend on how many keys were found or accepted.
                            progress.SetProgress(EmbeddedTables.GetDouble(8));
                            await Task.Delay(EmbeddedTables.GetInt(125));

                            xmlValue = OpenXmlDoc(filePath, GCN(12381), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12381), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12399), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12399), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12414), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12414), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12296), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12296), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12320), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12320), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12339), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12339), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(13256), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(13256), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(13294), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(13294), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(13194), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(13194), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(13210), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(13210), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(13145), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(13145), xmlValue);
                                }
                            }

                            // This key is imported only in the GCN(11773) mode, although the
                            // surrounding block runs in every mode except GCN(11657).
                            if (FileType.FileVersion == GCN(11773))
                            {
                                xmlValue = OpenXmlDoc(filePath, GCN(13106), GCN(9015), GCN(12130));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(GCN(13106), xmlValue);
                                    }
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12922), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12922), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(12856), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(12856), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(15853), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(15853), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(15538), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(15538), xmlValue);
                                }
                            }

                            // The new value is three parts formatted from DateTime.Now with three
                            // separate format strings, joined with no separator added here.
                            string datePart = DateTime.Now.ToString(GCN(15440));
                            string timePart = DateTime.Now.ToString(GCN(15459));
                            xmlValue = datePart + timePart + DateTime.Now.ToString(GCN(15483));
                            // Written whenever calibration is imported, whether or not any
                            // calibration key above was accepted.
                            UpdateSetting(GCN(15387), xmlValue);
                        }

                        // From here to the end of the branch, reads run whether or not calibration
                        // was imported.
                        xmlValue = OpenXmlDoc(filePath, GCN(15418), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15418), xmlValue);
                            }
                        }

                        // These write the same settings as the mapped reads in the importFactoryValues
                        // block but run after them. When the file holds both and the value here is
                        // present and parses as a double, this value replaces the mapped one.
                        xmlValue = OpenXmlDoc(filePath, GCN(12144), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(12144), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(12046), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(12046), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(12084), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(12084), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(10639), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(10639), xmlValue);
                            }
                        }

                        progress.SetProgress(EmbeddedTables.GetDouble(27));
                        await Task.Delay(EmbeddedTables.GetInt(125));

                        xmlValue = OpenXmlDoc(filePath, GCN(16293), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16293), xmlValue);
                            }
                        }

                        progress.SetProgress(EmbeddedTables.GetDouble(24));
                        await Task.Delay(EmbeddedTables.GetInt(125));

                        // When calibration was imported, this key was just stamped from the clock.
                        // A numeric value in the file overwrites that stamp; a missing or
                        // non-numeric value leaves the stamp in place.
                        xmlValue = OpenXmlDoc(filePath, GCN(15387), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15387), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16248), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16248), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16135), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16135), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16155), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16155), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16168), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16168), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16180), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16180), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16065), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16065), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(16101), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16101), xmlValue);
                            }
                        }

                        progress.SetProgress(EmbeddedTables.GetDouble(28));
                        await Task.Delay(EmbeddedTables.GetInt(125));

                        // These three keys are imported only in the GCN(11773) mode.
                        if (FileType.FileVersion == GCN(11773))
                        {
                            xmlValue = OpenXmlDoc(filePath, GCN(16120), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(16120), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(16125), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(16125), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, GCN(16001), GCN(9015), GCN(12130));
                            if (xmlValue != GCN(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(GCN(16001), xmlValue);
                                }
                            }
                        }

                        // Only the GCN(8902) mode reads the indexed keys below.
                        if (FileType.FileVersion == GCN(8902))
                        {
                            // Covers indices 1 to 4 inclusive. Each pass formats six key names
                            // with i and uses the same formatted name for the file key and the
                            // setting.
                            for (int i = 1; i < 5; i++)
                            {
                                // This loop passes GCN(16018) as the fourth argument instead of
                                // the GCN(12130) used by the other reads.
                                xmlValue = OpenXmlDoc(filePath, string.Format(GCN(16010), i), GCN(9015), GCN(16018));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(GCN(16010), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(GCN(16034), i), GCN(9015), GCN(16018));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(GCN(16034), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(GCN(16042), i), GCN(9015), GCN(16018));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(GCN(16042), i), xmlValue);
                                    }
                                }

                                // Each pass moves the bar 5 above the table base: base + 5, + 10,
                                // + 15 and + 20 for i = 1 to 4. Base + 20 must not exceed the
                                // Maximum set when the dialog opened.
                                progress.SetProgress(EmbeddedTables.GetInt(68) + i * 5);
                                await Task.Delay(EmbeddedTables.GetInt(125));

                                xmlValue = OpenXmlDoc(filePath, string.Format(GCN(16050), i), GCN(9015), GCN(16018));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(GCN(16050), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(GCN(16058), i), GCN(9015), GCN(16018));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(GCN(16058), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(GCN(15940), i), GCN(9015), GCN(16018));
                                if (xmlValue != GCN(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(GCN(15940), i), xmlValue);
                                    }
                                }
                            }

                            // This is the same table entry used for the Maximum, so the bar ends
                            // full in this mode. Other modes close the dialog at whatever value
                            // they last set.
                            progress.SetProgress(EmbeddedTables.GetDouble(6));
                            await Task.Delay(EmbeddedTables.GetInt(231));
                        }
                    }
                    else
                    {
                        // Key list for the GCN(11657) mode. Neither prompt above is shown in this
                        // mode, and every key is written under its own name.
                        xmlValue = OpenXmlDoc(filePath, GCN(15960), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15960), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(15977), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15977), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(15998), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15998), xmlValue);
                            }
                        }

                        // GCN(16120) is also among the keys the other branch imports only in the
                        // GCN(11773) mode.
                        xmlValue = OpenXmlDoc(filePath, GCN(16120), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(16120), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(15931), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15931), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(15934), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(15934), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14787), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14787), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14788), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14788), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14793), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14793), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14802), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14802), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14807), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14807), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14808), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14808), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14813), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14813), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14822), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14822), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14827), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14827), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14828), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14828), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14833), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14833), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14842), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14842), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14847), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14847), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, GCN(14720), GCN(9015), GCN(12130));
                        if (xmlValue != GCN(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(GCN(14720), xmlValue);
                            }
                        }
                    }

                    // The dialog is closed before the GUI is unlocked and the success notice is
                    // shown. The notice appears even if no key in the file was accepted.
                    await progress.CloseAsync();
                    HideOverlay();
                    ShowNotification(GCN(14725), NotificationType.Success, 5);
                }
                else
                {
                    // Rejected files end here, before any prompt or setting change.
                    ShowOverlay();
                    MetroDialogSettings mismatchSettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = GCN(11589)
                    };

                    // Path.GetFileName strips the folder, so the message shows only the file name
                    // between the two texts.
                    await this.ShowMessageAsync(GCN(11608), GCN(11628) + Path.GetFileName(filePath) + GCN(11557), MessageDialogStyle.Affirmative, mismatchSettings);
                    HideOverlay();
                    // Returning here skips CanClose. CanClose runs only after a completed import
                    // or a cancelled file dialog.
                    return;
                }
            }

            CanClose();
        }

    }
}
