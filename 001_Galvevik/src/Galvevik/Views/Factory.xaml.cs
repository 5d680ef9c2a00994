/*
 * A WPF user control for factory calibration. Its button handlers send gain, offset,
 * calibration-point and serial-number text from text boxes to the device through
 * Devices.TransferData request objects, in read-write or write mode. The reset handler asks for
 * confirmation in a MahApps dialog. On yes, it sends a basic command and two raw command strings
 * through the main window, switches which calibration button is enabled, and shows three
 * notifications. On each resize, the two LCD controls get segment sizes computed from their host
 * grids' widths, kept in two fields.
 */
using Galvevik.Controls;
using MahApps.Metro.Controls.Dialogs;
using Obtador.ELF2;
using Obtador.ELF2_Driver;
using Notifications.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Management;
using System.IO.Ports;
using System.Security.Cryptography;
namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for Factory.xaml
    /// </summary>
    public partial class FactoryView : UserControl
    {
        private double LeftDisplayWidth;
        private double RightDisplayWidth;
        public FactoryView()
        {
            InitializeComponent();
        }
        private void btnFactoryCal1_Click(object sender, RoutedEventArgs e)
        {
            // Sends the gain text first, then calibration point 1: once as a read-write request
            // and once as a write request, all read from the text boxes at click time.
            Devices.TransferData.FactoryAdjustable.Request(eELF2RW.ReadWrite, eFactoryAdjustable.FactoryGain, this.txtFactoryGain.Text);
            Devices.TransferData.FactoryCalPoint1.Request(eELF2RW.ReadWrite, eFactoryCalPoints.FactoryCalPoint1, this.txtFactoryCalPoint1.Text);
            Devices.TransferData.FactoryCalPoint1.Request(eELF2RW.Write, eFactoryCalPoints.FactoryCalPoint1, this.txtFactoryCalPoint1.Text);
        }
        private void btnFactoryCal2_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the first calibration button, but for the offset text and calibration point
            // 2.
            Devices.TransferData.FactoryAdjustable.Request(eELF2RW.ReadWrite, eFactoryAdjustable.FactoryOffset, this.txtFactoryOffset.Text);
            Devices.TransferData.FactoryCalPoint2.Request(eELF2RW.ReadWrite, eFactoryCalPoints.FactoryCalPoint2, this.txtFactoryCalPoint2.Text);
            Devices.TransferData.FactoryCalPoint2.Request(eELF2RW.Write, eFactoryCalPoints.FactoryCalPoint2, this.txtFactoryCalPoint2.Text);
        }
        private async void btnFactoryReset_Click(object sender, RoutedEventArgs e)
        {
            MetroDialogSettings metroDialogSettings = new MetroDialogSettings
            {
                AffirmativeButtonText = "Yes",
                NegativeButtonText = "No",
            };
            // The commands below run only on the affirmative result; any other answer sends
            // nothing and the method returns.
            var result = await DialogManager.ShowMessageAsync((Application.Current.MainWindow as Window1), "Notice !", "This function reset all properties from version  0.1.0.2 \r\n Do you want to continue ?", MessageDialogStyle.AffirmativeAndNegative, metroDialogSettings);
            if (result == MessageDialogResult.Affirmative)
            {
                (Application.Current.MainWindow as Window1).SendBasicCommand();
                (Application.Current.MainWindow as Window1).SendRawCommand("#LA1100C84600C4E61C20B81EE207C22063C");
                (Application.Current.MainWindow as Window1).SendRawCommand("#LA1100CFB7DD24D98400C4E61C270FC9BC63D");
                // After a confirmed reset, only the gain (first) calibration button is clickable.
                this.btnFactoryCal1.IsEnabled = true;
                this.btnFactoryCal2.IsEnabled = false;
                (Application.Current.MainWindow as Window1).ShowNotification("Send cal 1 (gain) command", NotificationType.Information, 1);
                (Application.Current.MainWindow as Window1).ShowNotification("Send cal 2 (offset) command", NotificationType.Information, 1);
                (Application.Current.MainWindow as Window1).ShowNotification("Factory calibration is done", NotificationType.Success, 1);
            }
            return;
        }
        private void btnFactorySaveGain_Click(object sender, RoutedEventArgs e)
        {
            // Writes only the gain value, without the calibration point that the cal 1 button also
            // sends.
            Devices.TransferData.FactoryAdjustable.Request(eELF2RW.Write, eFactoryAdjustable.FactoryGain, this.txtFactoryGain.Text);
        }
        private void btnFactorySaveOffset_Click(object sender, RoutedEventArgs e)
        {
            Devices.TransferData.FactoryAdjustable.Request(eELF2RW.Write, eFactoryAdjustable.FactoryOffset, this.txtFactoryOffset.Text);
        }
        private void btnFactorySaveSerialNo_Click(object sender, RoutedEventArgs e)
        {
            Devices.TransferData.FactoryAdjustable.Request(eELF2RW.Write, eFactoryAdjustable.SerialNo, this.txtSerialNo.Text);
        }
        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            // Gives keyboard focus to the view element named NameFactoryView, whichever control
            // raised the event.
            this.NameFactoryView.Focus();
        }
        private void usercontrol_onresize(object sender, SizeChangedEventArgs e)
        {
            // Recomputes both LCDs' segment sizes whenever the control's size changes.
            this.ScaleTextBlock((int)this.LeftDisplayWidth, (float)this.RightDisplayWidth);
        }
        /// <summary>
        /// Sizes each display's segments from its grid width, e.g. a left grid 37.1 wide gives
        /// LeftDisplayWidth 100, gap 6.25, dot gap 7.5 and interstitial width 12.5.
        /// </summary>
        private void ScaleTextBlock(int value1, float value2)
        {
            // Each width comes from the grid's actual width divided by a fixed fraction; a right
            // grid 36.3 wide gives 36.3 / 0.363 = 100, so a right gap of 6.25.
            this.LeftDisplayWidth = this.gridLeftLCD.ActualWidth / 0.371;
            this.RightDisplayWidth = this.gridRightLCD.ActualWidth / 0.363;
            // The floors apply when a grid is very narrow or collapsed: width 0 gives 31 on the
            // left (gap 1.9375) and 29 on the right (gap 1.8125), not 0.
            if (this.LeftDisplayWidth < 31.0)
            {
                this.LeftDisplayWidth = 31.0;
            }
            if (this.RightDisplayWidth < 29.0)
            {
                this.RightDisplayWidth = 29.0;
            }
            this.Factory_LeftLCD.SegmentGapSize = this.LeftDisplayWidth / 16.0;
            this.Factory_LeftLCD.DotGapWidth = this.Factory_LeftLCD.SegmentGapSize * 1.2;
            this.Factory_LeftLCD.InterstitialSegmentWidth = 2.0 * this.Factory_LeftLCD.SegmentGapSize;
            // The right LCD uses the same 1/16, 1.2× and 2× ratios as the left.
            this.Factory_RightLCD.SegmentGapSize = this.RightDisplayWidth / 16.0;
            this.Factory_RightLCD.DotGapWidth = this.Factory_RightLCD.SegmentGapSize * 1.2;
            this.Factory_RightLCD.InterstitialSegmentWidth = 2.0 * this.Factory_RightLCD.SegmentGapSize;
        }
    }
}
