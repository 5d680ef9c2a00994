/*
 * Exports the connected device's identification, coding, parameter and library-specific table
 * values into a .bin file the user picks whenever the window is double-clicked. The handler first
 * builds a part number from two device reads to name the file, remembers the chosen folder in the
 * settings file, then reads one value at a time through UdsReadDID, UdsReadDIDString or
 * UdsUtilities and hands it, with a key and a section name, to MiscModule.CreateXMLFile. A MahApps
 * progress dialog and an overlay cover the window during the export, with short awaited pauses
 * between groups of reads. Which groups are read depends on Device.LibType and on whether
 * mnuMain.BtnOn is visible. Every path, whether saved, failed or cancelled, ends on the welcome
 * screen.
 */
namespace Galvevik
{
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using Galvevik.Controls;
    using Galvevik.Helpers;
    using Notifications.Wpf;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;

    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : MetroWindow
    {
        /// <summary>
        /// Runs the whole export on the UI thread. The device reads are plain synchronous calls, so
        /// the window can only repaint during the awaited delays and dialog calls. As an async void
        /// event handler it returns to WPF at its first await. Any exception raised before the try
        /// block below, such as from the first reads or the file dialog, is not handled in this
        /// method.
        /// </summary>
        internal async void MetroWindow_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Called before the part number is built. It and the two reads that follow pass false,
            // while every read written into the file passes true.
            this.UdsReadAllDID(false);

            string filePath = MiscModule.SettingsFile;

            // The part number is the first value plus 198 times the second, after each is cast to
            // int. For example, 5 and 2 give 5 + 2 × 198 = 401.
            int part = (int)this.UdsReadDID(FrameworkVariables.DataIDFixed.EAT_BYTE_1_INT, false) + ((int)this.UdsReadDID(FrameworkVariables.DataIDFixed.EAT_BYTE_2_INT, false) * 198);

            // The "D" format with no precision adds no padding, so 401 becomes "401" and a
            // negative sum keeps its minus sign. The invariant culture keeps the text the same on
            // every machine.
            string partNumber = part.ToString("D", CultureInfo.InvariantCulture);

            // The suggested name, for example "Galvevik-401". The .bin extension comes from the
            // dialog filter below.
            string fileName = $"Galvevik-{partNumber}";

            var dlgSave = new System.Windows.Forms.SaveFileDialog();
            // The starting folder comes from the LastSaveDirectory entry of the Settings section
            // in the settings file. The default save folder joined to the file name is passed as
            // the third argument.
            dlgSave.InitialDirectory = MiscModule.ReadXMLFile(filePath, "LastSaveDirectory", MiscModule.DefaultSaveFolder + fileName, "Settings");
            dlgSave.FileName = fileName;
            dlgSave.Filter = "Polaron PET (*.bin)|*.bin";
            dlgSave.FilterIndex = 1;
            // With RestoreDirectory set, the dialog puts the process's current directory back
            // after it closes, so relative paths used elsewhere are not changed by where the user
            // browsed.
            dlgSave.RestoreDirectory = true;

            // Cancelling skips the whole export and falls through to the welcome screen at the end
            // of the method.
            if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The overlay and the progress dialog stay up until one of the two exits of the
                // try block below hides and closes them.
                this.ShowOverlay();

                // ShowProgressAsync opens the MahApps progress dialog over this window and returns
                // its controller. The rest of the method uses that controller to move the bar and
                // finally to close the dialog.
                var progressController = await DialogManager.ShowProgressAsync(this, "Loading", "Please wait while the application communicates with the device.");

                // Maximum matches the final SetProgress(167) call, so the bar only reaches full at
                // the very end, whatever the library type.
                progressController.Maximum = 167d;
                // Starts the bar at zero before the first pause.
                progressController.SetProgress(0d);

                // Awaiting a short delay lets the dispatcher render the dialog before the
                // synchronous device reads begin. The same 125 ms pause separates each later group
                // of reads.
                await Task.Delay(125);

                // Ties disposal of the dialog to this block, after its chosen path has been copied
                // out.
                using (dlgSave)
                {
                    try
                    {
                        // This write must come before filePath is reassigned, because filePath
                        // still names the settings file at this point. Moved below the
                        // reassignment, it would put the folder setting into the exported file
                        // instead.
                        MiscModule.CreateXMLFile(filePath, "LastSaveDirectory", Path.GetDirectoryName(dlgSave.FileName), "Settings");
                    }
                    catch (Exception)
                    {
                        // Ignored. Not a critical issue
                    }
                    // From here on filePath names the exported file, and every CreateXMLFile call
                    // below writes into it.
                    filePath = dlgSave.FileName;
                }

                // A failed read or write below closes the panel and the dialog and is shown to
                // the user.
                try
                {
                // "X8" gives upper-case hexadecimal padded to eight digits, so 255 becomes
                // "000000FF" and 4096 becomes "00001000".
                const string hexFormat = "X8";
                // The custom "0" format writes a plain whole number with no group separators, so
                // 12345 becomes "12345".
                const string decimalFormat = "0";

                System.Version frameworkVersion = Assembly.GetExecutingAssembly().GetName().Version;
                // Stays empty only until the switch below assigns it or throws.
                string libType = string.Empty;

                // Maps the library type to the label stored in the header: four names pass through
                // unchanged and "PET" becomes "PET-CAN". Any other value throws before anything is
                // written to the chosen file.
                switch (this.Device.LibType)
                {
                    case "Kvaser":
                        libType = "Kvaser";
                        break;
                    case "Pcan":
                        libType = "Pcan";
                        break;
                    case "PcanTp":
                        libType = "PcanTp";
                        break;
                    case "Vector":
                        libType = "Vector";
                        break;
                    case "PET":
                        libType = "PET-CAN";
                        break;
                    default:
                        // The thrown message reaches the user as the text of the catch block's
                        // error notification.
                        throw new Exception("CAN Library not defined. Please contact Galvevik support.");
                }

                // The library label is stored under the FrameworkVersion key, while the assembly
                // version goes under TPSoftwareVersion.
                MiscModule.CreateXMLFile(filePath, "FrameworkVersion", libType, "Header");

                MiscModule.CreateXMLFile(filePath, "TPSoftwareVersion", $"{frameworkVersion.Major}.{frameworkVersion.Minor}", "Header");

                // The time stamp is local time written as fourteen digits, from year down to
                // seconds, with no separators.
                MiscModule.CreateXMLFile(filePath, "TimeStamp", DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), "Header");

                // 67 is set directly and is not divided by progressDivisor.
                progressController.SetProgress(67d);

                await Task.Delay(125);

                // The divisor scales only the intermediate SetProgress values from 75 to 155. The
                // first value of 67 and the final 167 are always set as they are.
                int progressDivisor = 1;

                // Only PcanTp changes the divisor.
                if (this.Device.LibType == "PcanTp")
                {
                    // Integer division happens before the cast to double. With PcanTp the steps
                    // are 75 / 3 = 25, 83 / 3 = 27, and so on up to 155 / 3 = 51; with every other
                    // library they pass through unchanged.
                    progressDivisor = 3;
                }

                // The part number from the two earlier reads is stored under the PET key. The next
                // two entries read the same two values again, this time with true, and store them
                // as eight-digit hex.
                MiscModule.CreateXMLFile(filePath, "PET", partNumber, "Identification");

                // From here each entry reads one value, formats it as eight-digit hex with the
                // invariant culture and writes it under a key equal to the identifier's name,
                // except where noted.
                MiscModule.CreateXMLFile(filePath, "EAT_BYTE_1_INT", this.UdsReadDID(FrameworkVariables.DataIDFixed.EAT_BYTE_1_INT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Identification");

                MiscModule.CreateXMLFile(filePath, "EAT_BYTE_2_INT", this.UdsReadDID(FrameworkVariables.DataIDFixed.EAT_BYTE_2_INT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Identification");

                MiscModule.CreateXMLFile(filePath, "ECU_ID", this.UdsReadDID(FrameworkVariables.DataIDFixed.ECU_ID, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Identification");

                MiscModule.CreateXMLFile(filePath, "ECU_PartNum", this.UdsReadDID(FrameworkVariables.DataIDFixed.ECU_PartNum, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Identification");

                MiscModule.CreateXMLFile(filePath, "SerialNumber", this.UdsReadDID(FrameworkVariables.DataIDFixed.SerialNumber, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Identification");

                MiscModule.CreateXMLFile(filePath, "SupplierSerialNumber", this.UdsReadDID(FrameworkVariables.DataIDFixed.SupplierSerialNumber, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Identification");

                // Each SetProgress and Delay pair closes a group of reads; the undivided values
                // step by 8 from 75 to 155.
                progressController.SetProgress((double)(75 / progressDivisor));

                await Task.Delay(125);

                // The firmware version is taken as it stands from the Device object rather than
                // read from the device here.
                MiscModule.CreateXMLFile(filePath, "FirmwareVersion", this.Device.FIRMWARE_VERSION, "Coding");

                // For Kvaser the value comes from SupplierCodeFP but is still stored under the
                // SupplierCodeHW key, so the file uses one key name for both sources.
                if (this.Device.LibType == "Kvaser")
                {
                    // Formatted the same eight-digit hex way as the other Coding entries.
                    string supplierCodeHW = this.UdsReadDID(FrameworkVariables.DataIDFixed.SupplierCodeFP, true).ToString(hexFormat, CultureInfo.InvariantCulture);
                    MiscModule.CreateXMLFile(filePath, "SupplierCodeHW", supplierCodeHW, "Coding");
                }
                else
                {
                    MiscModule.CreateXMLFile(filePath, "SupplierCodeHW", this.UdsReadDID(FrameworkVariables.DataIDFixed.SupplierCodeHW, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");
                }

                MiscModule.CreateXMLFile(filePath, "SupplierCodeSW", this.UdsReadDID(FrameworkVariables.DataIDFixed.SupplierCodeSW, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                progressController.SetProgress((double)(83 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "AMS", this.UdsReadDID(FrameworkVariables.DataIDFixed.AMS, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                MiscModule.CreateXMLFile(filePath, "ECU_ProdWk", this.UdsReadDID(FrameworkVariables.DataIDFixed.ECU_ProdWk, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                MiscModule.CreateXMLFile(filePath, "PWR_RESET_CNT_CUST", this.UdsReadDID(FrameworkVariables.DataIDFixed.PWR_RESET_CNT_CUST, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                MiscModule.CreateXMLFile(filePath, "BUILD_OPERATION_MODE_NOW", this.UdsReadDID(FrameworkVariables.DataIDFixed.BUILD_OPERATION_MODE_NOW, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                progressController.SetProgress((double)(91 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "NWM_AUTH_S_TESTER", this.UdsReadDID(FrameworkVariables.DataIDFixed.NWM_AUTH_S_TESTER, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                // When Device reports "0" for the standard calibration date, "0" is written
                // without a device read. Otherwise the date is read as text through
                // UdsReadDIDString. The next line applies the same rule to the advanced date.
                MiscModule.CreateXMLFile(filePath, "StandardCalibrationDate", this.Device.StandardCalibrationDate == "0" ? "0" : this.UdsReadDIDString("STD_CALIBRATION_DATE", true), "Coding");

                MiscModule.CreateXMLFile(filePath, "AdvancedCalibrationDate", this.Device.AdvancedCalibrationDate == "0" ? "0" : this.UdsReadDIDString("ADV_CALIBRATION_DATE", true), "Coding");

                progressController.SetProgress((double)(99 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "BUILD_OPERATION_MODE_MIRROR1", this.UdsReadDID(FrameworkVariables.DataIDFixed.BUILD_OPERATION_MODE_MIRROR1, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                // From here the entries go to the Parameters section, the last argument of each
                // call.
                MiscModule.CreateXMLFile(filePath, "BUILD_OPERATION_MODE_MIRROR2", this.UdsReadDID(FrameworkVariables.DataIDFixed.BUILD_OPERATION_MODE_MIRROR2, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "VIN_Scheduleing", this.UdsReadDID(FrameworkVariables.DataIDFixed.VIN_Scheduleing, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(107 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "OGS_Byte1", this.UdsReadDID(FrameworkVariables.DataIDFixed.OGS_Byte1, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "OGS_Byte2", this.UdsReadDID(FrameworkVariables.DataIDFixed.OGS_Byte2, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "OGS_Byte3", this.UdsReadDID(FrameworkVariables.DataIDFixed.OGS_Byte3, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_HW_PRESSENSOR_PRIMARY_INPUT", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_HW_PRESSENSOR_PRIMARY_INPUT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_HW_PRESSENSOR_MIRROR_ACK1", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_HW_PRESSENSOR_MIRROR_ACK1, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_HW_PRESSENSOR_MIRROR_ACK2", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_HW_PRESSENSOR_MIRROR_ACK2, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_SW_PRESSENSOR_PRIMARY_INPUT", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_SW_PRESSENSOR_PRIMARY_INPUT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_SW_PRESSENSOR_MIRROR_ACK1", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_SW_PRESSENSOR_MIRROR_ACK1, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(115 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_SW_PRESSENSOR_MIRROR_ACK2", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_SW_PRESSENSOR_MIRROR_ACK2, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_HW_VOLTSENSOR_PRIMARY_INPUT", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_HW_VOLTSENSOR_PRIMARY_INPUT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_HW_VOLTSENSOR_MIRROR_ACK1", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_HW_VOLTSENSOR_MIRROR_ACK1, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_HW_VOLTSENSOR_MIRROR_ACK2", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_HW_VOLTSENSOR_MIRROR_ACK2, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_SW_VOLTSENSOR_PRIMARY_INPUT", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_SW_VOLTSENSOR_PRIMARY_INPUT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_SW_VOLTSENSOR_MIRROR_ACK1", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_SW_VOLTSENSOR_MIRROR_ACK1, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_DPS_RENBELIX_POLARON_SW_VOLTSENSOR_MIRROR_ACK2", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_DPS_RENBELIX_POLARON_SW_VOLTSENSOR_MIRROR_ACK2, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(123 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_SYNC_STYLE", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_SYNC_STYLE, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_TYPE", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_TYPE, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_TIMELORATE_OF_REFERENCECOM", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_TIMELORATE_OF_REFERENCECOM, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_TIMEHIRATE_OF_REFERENCECOM", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_TIMEHIRATE_OF_REFERENCECOM, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_TIMEHIRATE_OF_REFERENCEMISS", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_TIMEHIRATE_OF_REFERENCEMISS, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_TIMELORATE_PRIMARY", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_TIMELORATE_PRIMARY, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOERRORMAX", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOERRORMAX, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOFORWARD", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOFORWARD, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_EPS_S_POLARON_TESTER_PRESENT_MAX_TIME", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_EPS_S_POLARON_TESTER_PRESENT_MAX_TIME, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_EPS_S_POLARON_TESTER_PRESENT_MAX_TIME", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_EPS_S_POLARON_TESTER_PRESENT_MAX_TIME, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(131 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOERRORMIN", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOERRORMIN, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_DIRECTIONFORWARD", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_DIRECTIONFORWARD, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_DIRECTIONINVERTED", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_DIRECTIONINVERTED, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOMONITORINGACTIVE", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOMONITORINGACTIVE, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_DIRECTIONMONITORINGACTIVE", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_DIRECTIONMONITORINGACTIVE, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_NUMBEROFREFERENCEMISSES", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_NUMBEROFREFERENCEMISSES, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_NUMBEROFREFERENCESENDGES", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_NUMBEROFREFERENCESENDGES, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_REFERENCEMANDATORY", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_REFERENCEMANDATORY, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOCOUNTERLIMIT", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOCOUNTERLIMIT, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOMONITORINGTIME", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_REFERENCECOM_SPEEDRATIOMONITORINGTIME, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_POINETPOSITION_PERIODLOAED", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_POINETPOSITION_PERIODLOAED, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(139 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_POINETPOSITION_POINTRATIO", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_POINETPOSITION_POINTRATIO, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_POINETPOSITION_PERIOD", this.UdsReadDID(FrameworkVariables.DataIDFixed.CODING_SYNCBUS_J3138_POINETPOSITION_PERIOD, true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                // These entries name the identifier by a literal string instead of a
                // FrameworkVariables.DataIDFixed member, and the written key is the same literal.
                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_RESERVED_1", this.UdsReadDID("CODING_SYNCBUS_J3138_RESERVED_1", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_RESERVED_2", this.UdsReadDID("CODING_SYNCBUS_J3138_RESERVED_2", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_RESERVED_3", this.UdsReadDID("CODING_SYNCBUS_J3138_RESERVED_3", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_RESERVED_4", this.UdsReadDID("CODING_SYNCBUS_J3138_RESERVED_4", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_RESERVED_5", this.UdsReadDID("CODING_SYNCBUS_J3138_RESERVED_5", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(147 / progressDivisor));

                await Task.Delay(125);

                MiscModule.CreateXMLFile(filePath, "CODING_SYNCBUS_J3138_RESERVED_6", this.UdsReadDID("CODING_SYNCBUS_J3138_RESERVED_6", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                // Calibration values use the decimal format instead of hex, so the file holds
                // plain whole numbers for them.
                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_1", this.UdsReadDID("CALIBRATION_VALUE_1", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_2", this.UdsReadDID("CALIBRATION_VALUE_2", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_3", this.UdsReadDID("CALIBRATION_VALUE_3", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_4", this.UdsReadDID("CALIBRATION_VALUE_4", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_5", this.UdsReadDID("CALIBRATION_VALUE_5", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_6", this.UdsReadDID("CALIBRATION_VALUE_6", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_7", this.UdsReadDID("CALIBRATION_VALUE_7", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "CALIBRATION_VALUE_8", this.UdsReadDID("CALIBRATION_VALUE_8", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                // Both calibration dates are read again here as numbers and written in decimal
                // form under Parameters. The "0" check used for the Coding entries above does not
                // apply here.
                MiscModule.CreateXMLFile(filePath, "STD_CALIBRATION_DATE", this.UdsReadDID("STD_CALIBRATION_DATE", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                MiscModule.CreateXMLFile(filePath, "ADV_CALIBRATION_DATE", this.UdsReadDID("ADV_CALIBRATION_DATE", true).ToString(decimalFormat, CultureInfo.InvariantCulture), "Parameters");

                progressController.SetProgress((double)(155 / progressDivisor));

                await Task.Delay(125);

                // Runs only for the PET library. PET_CONFIG_3 is written to Coding and the other
                // three to Parameters.
                if (this.Device.LibType == "PET")
                {
                    MiscModule.CreateXMLFile(filePath, "PET_CONFIG_1", this.UdsReadDID("PET_CONFIG_1", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                    MiscModule.CreateXMLFile(filePath, "PET_CONFIG_2", this.UdsReadDID("PET_CONFIG_2", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");

                    MiscModule.CreateXMLFile(filePath, "PET_CONFIG_3", this.UdsReadDID("PET_CONFIG_3", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Coding");

                    MiscModule.CreateXMLFile(filePath, "PET_CONFIG_4", this.UdsReadDID("PET_CONFIG_4", true).ToString(hexFormat, CultureInfo.InvariantCulture), "Parameters");
                }

                // For PcanTp, table values are read by name through UdsUtilities.ReadCommand,
                // addressed with the device's globalCanID, and stored under the Tables section.
                if (this.Device.LibType == "PcanTp")
                {
                    // i runs from 1 to 4 and each pass writes twenty keys, so the loop writes 80
                    // entries. For i = 2 the keys are NVRAM_2, A2 through O2, MaximumTorqueBase2,
                    // MaximumTorqueBonus2, NVRAM_Base2 and NVRAM_bonus2.
                    for (int i = 1; i < 5; i += 1)
                    {
                        // Each value goes through Convert.ToInt32 and then ToString() with no
                        // format or culture. A value that cannot be converted throws and ends the
                        // export through the catch block.
                        MiscModule.CreateXMLFile(filePath, $"NVRAM_{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"NVRAM_{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"A{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"A{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"B{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"B{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"C{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"C{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"D{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"D{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"E{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"E{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"F{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"F{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"G{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"G{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"H{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"H{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"I{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"I{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"J{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"J{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"K{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"K{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"L{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"L{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"M{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"M{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"N{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"N{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"O{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"O{i}", this.Device.globalCanID)).ToString(), "Tables");

                        // The two torque entries are written as ReadCommand returns them, with no
                        // Convert.ToInt32 step.
                        MiscModule.CreateXMLFile(filePath, $"MaximumTorqueBase{i}", this.UdsUtilities.ReadCommand($"MaximumTorqueBase{i}", this.Device.globalCanID), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"MaximumTorqueBonus{i}", this.UdsUtilities.ReadCommand($"MaximumTorqueBonus{i}", this.Device.globalCanID), "Tables");

                        // These keys have no underscore before the number, unlike the Kvaser
                        // Curves keys such as NVRAM_Base_1, so the two libraries write distinct
                        // key names.
                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Base{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"NVRAM_Base{i}", this.Device.globalCanID)).ToString(), "Tables");

                        MiscModule.CreateXMLFile(filePath, $"NVRAM_bonus{i}", Convert.ToInt32(this.UdsUtilities.ReadCommand($"NVRAM_bonus{i}", this.Device.globalCanID)).ToString(), "Tables");
                    }

                    // All twenty input-signal entries, numbered 1 to 20, are written once after
                    // the loop. They follow the listed order, not numeric order, which only
                    // affects the sequence of writes.
                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo1", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo1", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo10", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo10", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo11", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo11", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo2", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo2", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo3", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo3", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo4", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo4", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo5", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo5", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo6", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo6", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo7", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo7", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo8", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo8", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo9", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo9", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo12", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo12", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo13", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo13", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo14", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo14", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo15", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo15", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo16", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo16", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo17", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo17", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo18", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo18", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo19", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo19", this.Device.globalCanID)).ToString(), "Tables");

                    MiscModule.CreateXMLFile(filePath, "NVRAM_InputSignalExpo20", Convert.ToInt32(this.UdsUtilities.ReadCommand("NVRAM_InputSignalExpo20", this.Device.globalCanID)).ToString(), "Tables");
                }

                // For Kvaser, curve values are read through ReadCommandInt, converted with
                // Convert.ToInt64 and stored under the Curves section.
                if (this.Device.LibType == "Kvaser")
                {
                    // Four passes of six keys give 24 entries, for example NVRAM_Base_1 through
                    // NVRAM_Expo_1 on the first pass.
                    for (int i = 1; i < 5; i += 1)
                    {
                        // Convert.ToInt64 accepts values beyond the Int32 range that the PcanTp
                        // tables above are limited to.
                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Base_{i}", Convert.ToInt64(this.UdsUtilities.ReadCommandInt($"NVRAM_Base_{i}", this.Device.globalCanID)).ToString(), "Curves");

                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Bonus_{i}", Convert.ToInt64(this.UdsUtilities.ReadCommandInt($"NVRAM_Bonus_{i}", this.Device.globalCanID)).ToString(), "Curves");

                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Limit_{i}", Convert.ToInt64(this.UdsUtilities.ReadCommandInt($"NVRAM_Limit_{i}", this.Device.globalCanID)).ToString(), "Curves");

                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Offset_{i}", Convert.ToInt64(this.UdsUtilities.ReadCommandInt($"NVRAM_Offset_{i}", this.Device.globalCanID)).ToString(), "Curves");

                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Gain_{i}", Convert.ToInt64(this.UdsUtilities.ReadCommandInt($"NVRAM_Gain_{i}", this.Device.globalCanID)).ToString(), "Curves");

                        MiscModule.CreateXMLFile(filePath, $"NVRAM_Expo_{i}", Convert.ToInt64(this.UdsUtilities.ReadCommandInt($"NVRAM_Expo_{i}", this.Device.globalCanID)).ToString(), "Curves");
                    }
                }

                // The Operation section is written only while the BtnOn button of mnuMain is
                // visible. WPF's IsVisible is false when the button or any of its ancestors is
                // hidden, or when it is not in the displayed tree.
                if (this.mnuMain.BtnOn.IsVisible)
                {
                    // Each of the nine values goes through Convert.ToUInt32, so a negative or
                    // too-large number throws and ends the export through the catch block. An
                    // empty format string gives the general format, plain decimal digits.
                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_MNFTR_CUSTODIAN_CODE", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_MNFTR_CUSTODIAN_CODE, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_SUPPLIER_CODE", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_SUPPLIER_CODE, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_USER_CODING_ID", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_USER_CODING_ID, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_HW_VER_NO", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_HW_VER_NO, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_SW_VER_NO", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_SW_VER_NO, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_CALIBRATION_ID", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_CALIBRATION_ID, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_CALIBRATION_DATE", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt(FrameworkVariables.DataIDFixed.BEC_MAIN_OPER_CALIBRATION_DATE, this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    // The last two identifiers are passed as literal strings rather than as
                    // FrameworkVariables.DataIDFixed members.
                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_SERIAL_NO", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt("BEC_MAIN_OPER_SERIAL_NO", this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");

                    MiscModule.CreateXMLFile(filePath, "BEC_MAIN_OPER_PROD_DATE", Convert.ToUInt32(this.UdsUtilities.ReadCommandInt("BEC_MAIN_OPER_PROD_DATE", this.Device.globalCanID)).ToString(string.Empty, CultureInfo.InvariantCulture), "Operation");
                }

                // Setting the maximum itself fills the bar for every library, whatever divisor was
                // used for the steps before.
                progressController.SetProgress(167d);
                await Task.Delay(125);

                // Hides the overlay before closing the dialog. The catch block uses the same
                // order, so both exits leave the window uncovered.
                this.HideOverlay();
                // Awaiting CloseAsync lets the dialog finish closing before the notification
                // appears.
                await progressController.CloseAsync();

                // The message shows only the file name, not its folder. The 5 is the same value
                // the error notification passes.
                this.ShowNotification(
                    $"Fuel Gauge configuration successfully saved to {Path.GetFileName(filePath)}.",
                    NotificationType.Success,
                    5);
                }
                catch (Exception ex)
                {
                    // Catches any failure from a read, a conversion, a write or the library
                    // switch. The exception's message, such as the one thrown for an undefined CAN
                    // library, becomes the notification text.
                    this.HideOverlay();
                    await progressController.CloseAsync();
                    // After this the method continues to the welcome screen, just as after a
                    // successful save.
                    this.ShowNotification(ex.Message, NotificationType.Error, 5);
                }
            }

            // Reached after a save, after a failed step and after a cancelled dialog.
            this.ShowWelcomeScreen();
        }
    }
}
