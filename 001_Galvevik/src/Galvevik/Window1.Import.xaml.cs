/*
 * Imports settings from an XML file the user picks into the running application's settings, as a
 * click handler on Window1. OpenXmlDoc first reads the file's mode tag. If that tag does not match
 * what FileType.FileVersion expects, the import is refused with a message. An accepted file may
 * get up to two yes/no prompts, then a progress dialog that cannot be cancelled while a fixed list
 * of keys is read one at a time. Each value that differs from the LookupString(9015) text and
 * parses as a number is written with UpdateSetting. Which keys are read depends on the mode,
 * IsFactory and the prompt answers, and some settings are written twice, so the later write wins.
 */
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

            // Only Filter, FilterIndex and RestoreDirectory are set below, so Multiselect keeps
            // its default of false and FileName later holds exactly one path.
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // FilterIndex is 1-based, so 1 selects the first filter pair in the filter string.
            openFileDialog.Filter = LookupString(8411);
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
                string fileTag = OpenXmlDoc(filePath, LookupString(9007), LookupString(9015), LookupString(9016));

                // Set to true when the file tag does not match the current mode. True means the
                // import is refused in the else branch near the end.
                bool isRejected = false;

                // Each known mode accepts only files whose tag equals the value it expects. Any
                // mode not listed rejects every file.
                if (FileType.FileVersion == LookupString(8902))
                {
                    // String != is an ordinal, case-sensitive comparison, so a tag that differs
                    // from the expected text only in letter case or surrounding spaces is refused.
                    // The tag read passes LookupString(9015) as its third argument, the same text
                    // the later reads treat as no value. Nothing here tests for that text, so it
                    // goes through these checks like any other tag.
                    if (fileTag != LookupString(8902))
                    {
                        // Setting the flag does not leave the method. Control skips the rest of
                        // the else-if chain, because the mode already matched, and reaches the
                        // rejection branch below.
                        isRejected = true;
                    }
                }
                else if (FileType.FileVersion == LookupString(11773))
                {
                    // In this mode the file tag must equal LookupString(11671), not the mode value
                    // LookupString(11773) itself.
                    if (fileTag != LookupString(11671))
                    {
                        // Worked case: running in the LookupString(11773) mode, a file tagged
                        // LookupString(11773) is refused here. A file tagged LookupString(11671)
                        // is accepted and goes on to the prompts.
                        isRejected = true;
                    }
                }
                else if (FileType.FileVersion == LookupString(11657))
                {
                    // Once a file is accepted here, fileTag holds LookupString(11657). Every later
                    // test of fileTag against that value sends this file to the separate key list
                    // and past both prompts.
                    if (fileTag != LookupString(11657))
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
                    // Assigned only by the prompts that are actually shown and read straight after
                    // each assignment, so the definite-assignment rule holds without a starting
                    // value.
                    MessageDialogResult result;
                    // Shared by both yes/no prompts, so both show the same two button captions.
                    MetroDialogSettings dialogSettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = LookupString(11400),
                        NegativeButtonText = LookupString(11404),
                    };

                    // Asked only in factory mode and never in the LookupString(11657) mode.
                    if (IsFactory && fileTag != LookupString(11657))
                    {
                        // ShowOverlay before the awaited prompt and HideOverlay after it bracket
                        // the factory question.
                        ShowOverlay();
                        // ShowMessageAsync is the MahApps dialog extension on this window.
                        // Awaiting it suspends the handler until a button is pressed, and the two
                        // button captions come from dialogSettings.
                        result = await this.ShowMessageAsync(LookupString(11411), LookupString(11439), MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
                        // The affirmative answer sets importFactoryValues to true, which enables the four
                        // mapped reads further down. Any other result, including a dismissed
                        // dialog, leaves it false.
                        importFactoryValues = result == MessageDialogResult.Affirmative;
                        // Runs only after the answer is stored, so importFactoryValues is fixed
                        // before the calibration prompt opens and cannot change later in the
                        // handler.
                        HideOverlay();
                    }

                    ShowOverlay();
                    // The LookupString(11657) mode has no calibration prompt, and its import path further
                    // down does not consult importCalibration.
                    if (fileTag != LookupString(11657))
                    {
                        // The title passed here, LookupString(11608), is also the title of the
                        // rejection message at the end of the handler.
                        result = await this.ShowMessageAsync(LookupString(11608), LookupString(11295), MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
                        // Only the affirmative button keeps calibration import on. The negative
                        // answer skips the calibration block but not the settings read after it.
                        importCalibration = result == MessageDialogResult.Affirmative;
                        // Runs after the answer is stored and before the progress dialog opens
                        // below.
                        HideOverlay();
                    }

                    ShowOverlay();
                    // Passing false makes the progress dialog non-cancellable, so once it opens
                    // the import runs to the end.
                    ProgressDialogController progress = await this.ShowProgressAsync(LookupString(12286), LookupString(12184), false, null);

                    // SetProgress rejects values outside the dialog's Minimum to Maximum range.
                    // Every value passed below must stay within the Maximum set here.
                    progress.Maximum = EmbeddedTables.GetDouble(6);
                    // If a read or an UpdateSetting call after this point throws, the remaining
                    // steps are not reached. The progress dialog stays open, HideOverlay and the
                    // success notice do not run, and every setting already written keeps its new
                    // value, because nothing in this handler undoes earlier writes.
                    progress.SetProgress(EmbeddedTables.GetDouble(12));
                    // Awaiting the delay yields to the dispatcher so the dialog and its bar get
                    // drawn. The reads in between are synchronous, so without these awaits the bar
                    // would not repaint until the handler finished.
                    await Task.Delay(EmbeddedTables.GetInt(231));
                    // Only the bool that TryParse returns decides whether a value is written. The
                    // numbers placed in testDouble and testInt are not read afterwards.
                    double testDouble = 0;
                    int testInt = 0;
                    // Reused by every read below. Each read assigns it before testing it, so no
                    // value carries over from one key to the next.
                    string xmlValue;

                    // Every mode except LookupString(11657) takes this branch. LookupString(11657) files use the
                    // separate key list in the else branch.
                    if (fileTag != LookupString(11657))
                    {
                        // These four reads take a value stored under one key in the file and write
                        // it to a setting with a different name. For example, file key LookupString(12113)
                        // is written to setting LookupString(12144).
                        if (importFactoryValues)
                        {
                            // Every read follows one rule. The value is used only if it differs
                            // from the LookupString(9015) passed as the third argument and parses as a
                            // number; otherwise the current setting is kept.
                            xmlValue = OpenXmlDoc(filePath, LookupString(12113), LookupString(9015), LookupString(12130));
                            // The test is plain equality with LookupString(9015), so a stored
                            // value that is exactly that text looks the same as a missing one and
                            // leaves the setting alone.
                            if (xmlValue != LookupString(9015))
                            {
                                // int.TryParse accepts only whole numbers, so a fractional value
                                // under these first two keys is skipped. The later reads of the
                                // same target settings accept any double.
                                if (int.TryParse(xmlValue, out testInt))
                                {
                                    // The raw file text is stored, not the parsed number. Input
                                    // that TryParse accepts, such as "+5", "007" or surrounding
                                    // spaces, reaches the setting unchanged.
                                    UpdateSetting(LookupString(12144), xmlValue);
                                }
                            }

                            // Second mapped read: file key LookupString(12157) goes to setting
                            // LookupString(12046), again through int.TryParse, so a value such as
                            // "12.5" is skipped here.
                            xmlValue = OpenXmlDoc(filePath, LookupString(12157), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                // int.TryParse also fails on whole numbers outside the Int32
                                // range, such as "3000000000", so those are skipped as well.
                                if (int.TryParse(xmlValue, out testInt))
                                {
                                    UpdateSetting(LookupString(12046), xmlValue);
                                }
                            }

                            // Third mapped read: file key LookupString(12067) goes to setting
                            // LookupString(12084). From here on double.TryParse is used. Its
                            // default styles allow exponents and group separators, so under a
                            // culture with a dot for decimals and a comma for groups, "1e3", "2.5"
                            // and "1,000" all pass.
                            xmlValue = OpenXmlDoc(filePath, LookupString(12067), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                // double.TryParse without a culture argument uses the current
                                // culture, so the decimal and group separators it accepts depend
                                // on the machine's regional settings.
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    // The file text is stored as written, so "1e3" reaches the
                                    // setting as "1e3", not as "1000".
                                    UpdateSetting(LookupString(12084), xmlValue);
                                }
                            }

                            // Fourth mapped read: file key LookupString(10740) goes to setting
                            // LookupString(10639).
                            xmlValue = OpenXmlDoc(filePath, LookupString(10740), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                // double.TryParse also accepts the current culture's NaN and
                                // infinity symbols, so such text reaches the setting like any
                                // other number.
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10639), xmlValue);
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
                            xmlValue = OpenXmlDoc(filePath, LookupString(10574), LookupString(9015), LookupString(12130));
                            // First calibration read. No setting name is written twice inside this
                            // block, so a value accepted here is not replaced later in the block.
                            if (xmlValue != LookupString(9015))
                            {
                                // The default styles allow leading and trailing white space and a
                                // leading sign, so " -3.5 " passes and is stored with its spaces.
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10574), xmlValue);
                                }
                            }

                            // Worked case: "12,5" under a comma-decimal culture parses as twelve
                            // and a half. Under a dot-decimal culture the comma counts as a group
                            // separator, so it parses as 125. Either way the stored text stays
                            // "12,5".
                            xmlValue = OpenXmlDoc(filePath, LookupString(10600), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10600), xmlValue);
                                }
                            }

                            // A value made only of spaces fails double.TryParse and is skipped.
                            xmlValue = OpenXmlDoc(filePath, LookupString(10498), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10498), xmlValue);
                                }
                            }

                            // Text with a trailing unit, such as "5 mm", fails double.TryParse as
                            // a whole. Nothing is parsed from part of a value, so the setting is
                            // left unchanged.
                            xmlValue = OpenXmlDoc(filePath, LookupString(10519), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10519), xmlValue);
                                }
                            }

                            // Parentheses for negatives, as in "(5)", are not part of the default
                            // number styles, so such a value is skipped.
                            xmlValue = OpenXmlDoc(filePath, LookupString(10400), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10400), xmlValue);
                                }
                            }

                            // Hexadecimal text such as "0x1A" is not accepted by double.TryParse
                            // and is skipped.
                            xmlValue = OpenXmlDoc(filePath, LookupString(11227), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(11227), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(11248), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(11248), xmlValue);
                                }
                            }

                            // A currency symbol is not allowed by the default styles, so a value
                            // written with one is skipped.
                            xmlValue = OpenXmlDoc(filePath, LookupString(10925), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10925), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(10934), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(10934), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14301), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14301), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14312), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14312), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14327), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14327), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14211), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14211), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14223), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14223), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14235), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14235), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14247), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14247), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14263), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14263), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(14270), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(14270), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12517), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12517), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12539), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12539), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12433), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12433), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12451), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12451), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12461), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12461), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12468), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12468), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12365), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12365), xmlValue);
                                }
                            }

                            // Progress steps only move the bar and give the dialog time to
                            // repaint. They do not depend on how many keys were found or accepted.
                            progress.SetProgress(EmbeddedTables.GetDouble(8));
                            // Task.Delay's int argument is a count of milliseconds taken from the
                            // table. After the pause, the reads continue on the UI thread.
                            await Task.Delay(EmbeddedTables.GetInt(125));

                            xmlValue = OpenXmlDoc(filePath, LookupString(12381), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12381), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12399), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12399), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12414), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12414), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12296), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12296), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12320), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12320), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12339), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12339), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(13256), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(13256), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(13294), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(13294), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(13194), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(13194), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(13210), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(13210), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(13145), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(13145), xmlValue);
                                }
                            }

                            // This key is imported only in the LookupString(11773) mode, although the
                            // surrounding block runs in every mode except LookupString(11657).
                            if (FileType.FileVersion == LookupString(11773))
                            {
                                // Outside the LookupString(11773) mode this setting is not touched
                                // by the import, even when the file holds the key.
                                xmlValue = OpenXmlDoc(filePath, LookupString(13106), LookupString(9015), LookupString(12130));
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(LookupString(13106), xmlValue);
                                    }
                                }
                            }

                            // Runs in every mode of this branch, whether or not the mode-specific
                            // key just above was read.
                            xmlValue = OpenXmlDoc(filePath, LookupString(12922), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12922), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(12856), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(12856), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(15853), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(15853), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(15538), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(15538), xmlValue);
                                }
                            }

                            // The new value is three parts formatted from DateTime.Now with three
                            // separate format strings, joined with no separator added here.
                            string datePart = DateTime.Now.ToString(LookupString(15440));
                            // DateTime.ToString applies each looked-up format string with the
                            // current culture, so culture-dependent parts such as month names
                            // follow the machine's regional settings.
                            string timePart = DateTime.Now.ToString(LookupString(15459));
                            // DateTime.Now is read again for each part, so the three parts come
                            // from separate clock readings taken a moment apart.
                            xmlValue = datePart + timePart + DateTime.Now.ToString(LookupString(15483));
                            // Written whenever calibration is imported, whether or not any
                            // calibration key above was accepted.
                            UpdateSetting(LookupString(15387), xmlValue);
                        }

                        // From here to the end of the branch, reads run whether or not calibration
                        // was imported.
                        xmlValue = OpenXmlDoc(filePath, LookupString(15418), LookupString(9015), LookupString(12130));
                        // This read and those after it run in every mode except
                        // LookupString(11657), regardless of the answers to both prompts.
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15418), xmlValue);
                            }
                        }

                        // These write the same settings as the mapped reads in the importFactoryValues
                        // block but run after them. When the file holds both and the value here is
                        // present and parses as a double, this value replaces the mapped one.
                        xmlValue = OpenXmlDoc(filePath, LookupString(12144), LookupString(9015), LookupString(12130));
                        // Worked case with both prompts accepted: the file holds
                        // LookupString(12113) = "7" and LookupString(12144) = "7.5". The mapped
                        // read writes "7" to setting LookupString(12144), then this read writes
                        // "7.5" over it. If LookupString(12144) is absent from the file, "7"
                        // stays.
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                // Unlike the mapped read for the same setting, this one uses
                                // double.TryParse, so a fractional value is accepted here.
                                UpdateSetting(LookupString(12144), xmlValue);
                            }
                        }

                        // The same override applies to setting LookupString(12046), whose mapped
                        // source is file key LookupString(12157).
                        xmlValue = OpenXmlDoc(filePath, LookupString(12046), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(12046), xmlValue);
                            }
                        }

                        // Setting LookupString(12084) is also written by the mapped read of file
                        // key LookupString(12067) when factory values were accepted.
                        xmlValue = OpenXmlDoc(filePath, LookupString(12084), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(12084), xmlValue);
                            }
                        }

                        // Setting LookupString(10639) pairs with mapped file key
                        // LookupString(10740) in the same way, and this read runs last.
                        xmlValue = OpenXmlDoc(filePath, LookupString(10639), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(10639), xmlValue);
                            }
                        }

                        // Reached with or without the calibration block. When calibration is
                        // skipped, the bar jumps straight from its starting value to this one,
                        // with no step in between.
                        progress.SetProgress(EmbeddedTables.GetDouble(27));
                        await Task.Delay(EmbeddedTables.GetInt(125));

                        xmlValue = OpenXmlDoc(filePath, LookupString(16293), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16293), xmlValue);
                            }
                        }

                        // SetProgress takes whatever the table holds, so the bar only moves
                        // forward if the table entries used in this handler rise in this order.
                        progress.SetProgress(EmbeddedTables.GetDouble(24));
                        await Task.Delay(EmbeddedTables.GetInt(125));

                        // When calibration was imported, this key was just stamped from the clock.
                        // A numeric value in the file overwrites that stamp; a missing or
                        // non-numeric value leaves the stamp in place.
                        xmlValue = OpenXmlDoc(filePath, LookupString(15387), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15387), xmlValue);
                            }
                        }

                        // The keys from here to the next progress step are each written under the
                        // same name they are read from.
                        xmlValue = OpenXmlDoc(filePath, LookupString(16248), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16248), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(16135), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16135), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(16155), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16155), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(16168), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16168), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(16180), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16180), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(16065), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16065), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(16101), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16101), xmlValue);
                            }
                        }

                        progress.SetProgress(EmbeddedTables.GetDouble(28));
                        await Task.Delay(EmbeddedTables.GetInt(125));

                        // These three keys are imported only in the LookupString(11773) mode.
                        if (FileType.FileVersion == LookupString(11773))
                        {
                            // In the LookupString(8902) and LookupString(11657) paths of this
                            // branch these three keys are not read, even if the file holds them.
                            // LookupString(16120) alone is read again in the other branch.
                            xmlValue = OpenXmlDoc(filePath, LookupString(16120), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(16120), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(16125), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(16125), xmlValue);
                                }
                            }

                            xmlValue = OpenXmlDoc(filePath, LookupString(16001), LookupString(9015), LookupString(12130));
                            if (xmlValue != LookupString(9015))
                            {
                                if (double.TryParse(xmlValue, out testDouble))
                                {
                                    UpdateSetting(LookupString(16001), xmlValue);
                                }
                            }
                        }

                        // Only the LookupString(8902) mode reads the indexed keys below.
                        if (FileType.FileVersion == LookupString(8902))
                        {
                            // Covers indices 1 to 4 inclusive. Each pass formats six key names
                            // with i and uses the same formatted name for the file key and the
                            // setting.
                            for (int i = 1; i < 5; i++)
                            {
                                // This loop passes LookupString(16018) as the fourth argument instead of
                                // the LookupString(12130) used by the other reads.
                                xmlValue = OpenXmlDoc(filePath, string.Format(LookupString(16010), i), LookupString(9015), LookupString(16018));
                                // The no-value test still compares with LookupString(9015), even
                                // though the fourth argument of the read differs in this loop.
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(LookupString(16010), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(LookupString(16034), i), LookupString(9015), LookupString(16018));
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(LookupString(16034), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(LookupString(16042), i), LookupString(9015), LookupString(16018));
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(LookupString(16042), i), xmlValue);
                                    }
                                }

                                // Each pass moves the bar 5 above the table base: base + 5, + 10,
                                // + 15 and + 20 for i = 1 to 4. Base + 20 must not exceed the
                                // Maximum set when the dialog opened.
                                progress.SetProgress(EmbeddedTables.GetInt(68) + i * 5);
                                // The pause falls after three of the six keys in each pass, so the
                                // bar moves four times over the whole loop.
                                await Task.Delay(EmbeddedTables.GetInt(125));

                                // The last three keys of a pass are read after the progress step
                                // for the same i, so if one of them throws, the bar already shows
                                // that pass's value.
                                xmlValue = OpenXmlDoc(filePath, string.Format(LookupString(16050), i), LookupString(9015), LookupString(16018));
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(LookupString(16050), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(LookupString(16058), i), LookupString(9015), LookupString(16018));
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(LookupString(16058), i), xmlValue);
                                    }
                                }

                                xmlValue = OpenXmlDoc(filePath, string.Format(LookupString(15940), i), LookupString(9015), LookupString(16018));
                                if (xmlValue != LookupString(9015))
                                {
                                    if (double.TryParse(xmlValue, out testDouble))
                                    {
                                        UpdateSetting(string.Format(LookupString(15940), i), xmlValue);
                                    }
                                }
                            }

                            // This is the same table entry used for the Maximum, so the bar ends
                            // full in this mode. Other modes close the dialog at whatever value
                            // they last set.
                            progress.SetProgress(EmbeddedTables.GetDouble(6));
                            // Gives the full bar time to be drawn before the dialog is closed
                            // below.
                            await Task.Delay(EmbeddedTables.GetInt(231));
                        }
                    }
                    else
                    {
                        // Key list for the LookupString(11657) mode. Neither prompt above is shown in this
                        // mode, and every key is written under its own name.
                        xmlValue = OpenXmlDoc(filePath, LookupString(15960), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15960), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(15977), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15977), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(15998), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15998), xmlValue);
                            }
                        }

                        // LookupString(16120) is also among the keys the other branch imports only in the
                        // LookupString(11773) mode.
                        xmlValue = OpenXmlDoc(filePath, LookupString(16120), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(16120), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(15931), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15931), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(15934), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(15934), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14787), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14787), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14788), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14788), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14793), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14793), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14802), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14802), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14807), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14807), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14808), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14808), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14813), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14813), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14822), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14822), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14827), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14827), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14828), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14828), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14833), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14833), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14842), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14842), xmlValue);
                            }
                        }

                        xmlValue = OpenXmlDoc(filePath, LookupString(14847), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14847), xmlValue);
                            }
                        }

                        // Last read of this branch. Control then joins the closing steps it shares
                        // with the other branch.
                        xmlValue = OpenXmlDoc(filePath, LookupString(14720), LookupString(9015), LookupString(12130));
                        if (xmlValue != LookupString(9015))
                        {
                            if (double.TryParse(xmlValue, out testDouble))
                            {
                                UpdateSetting(LookupString(14720), xmlValue);
                            }
                        }
                    }

                    // The dialog is closed before the GUI is unlocked and the success notice is
                    // shown. The notice appears even if no key in the file was accepted.
                    await progress.CloseAsync();
                    HideOverlay();
                    // Shown through Notifications.Wpf with the Success type once both the dialog
                    // and the overlay are gone, as the last step before CanClose.
                    ShowNotification(LookupString(14725), NotificationType.Success, 5);
                }
                else
                {
                    // Rejected files end here, before any prompt or setting change.
                    ShowOverlay();
                    // Only AffirmativeButtonText is set because MessageDialogStyle.Affirmative
                    // shows a single button.
                    MetroDialogSettings mismatchSettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = LookupString(11589)
                    };

                    // Path.GetFileName strips the folder, so the message shows only the file name
                    // between the two texts.
                    await this.ShowMessageAsync(LookupString(11608), LookupString(11628) + Path.GetFileName(filePath) + LookupString(11557), MessageDialogStyle.Affirmative, mismatchSettings);
                    // The awaited call returns only after the user dismisses the message, so the
                    // overlay stays visible until then.
                    HideOverlay();
                    // Returning here skips CanClose. CanClose runs only after a completed import
                    // or a cancelled file dialog.
                    return;
                }
            }

            // Reached in two different states: after a finished import with settings just written,
            // or after a cancelled file dialog with nothing changed.
            CanClose();
        }

    }
}
