/*
 * Two confirmation flows that reset device values once the user agrees in a modal yes/no dialog
 * whose texts come from ResourceLoader. Each flow shows an overlay, awaits the dialog, hides the
 * overlay, and continues only on an affirmative answer. It then clears and allows traffic, writes
 * a set of values, stores them, shows a success notification, reads one value back into a
 * property, disables traffic and calls GUIColourScheme. The two flows differ in how many values
 * they write, how they store them and where the read-back falls.
 */
using Compression;
using MahApps.Metro.Controls.Dialogs;
using Galvevik.Controls;
using Notifications.Wpf;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace Galvevik.ViewModels
{
   public partial class MainViewModel : INotifyPropertyChanged
   {
      internal enum ConnectionKind
      {
         Unspecified,
         Serial,
         Usb,
         CANopen,
         Modbus,
         Wireless,
         Virtual
      }

      internal enum OperationState
      {
         Stopped,
         Starting,
         Running,
         Stopping
      }

      private async void ConfirmUserReset()
      {
         // Both button captions are looked up by numeric key, so the dialog shows whatever text
         // ResourceLoader returns for those keys.
         MetroDialogSettings settings = new MetroDialogSettings
         {
            AffirmativeButtonText = ResourceLoader.LookupString(10939),
            NegativeButtonText = ResourceLoader.LookupString(10816)
         };
         this._mainWindow.ShowOverlay();
         // The message body joins two looked-up strings with Environment.NewLine, so they show on
         // separate lines.
         MessageDialogResult messageDialogResult = await DialogManager.ShowMessageAsync(this._mainWindow, ResourceLoader.LookupString(10758), ResourceLoader.LookupString(10789) + Environment.NewLine + ResourceLoader.LookupString(13795), MessageDialogStyle.AffirmativeAndNegative, settings);
         this._mainWindow.HideOverlay();
         // Any result other than Affirmative, such as Negative, ends the method without touching
         // traffic or values.
         if (messageDialogResult == MessageDialogResult.Affirmative)
         {
            // Every write and the StoreValues call sit between AllowTraffic and DisableTraffic.
            this.ClearTraffic();
            this.AllowTraffic();
            // The first key gets 1 and the next two get 0, and all three are written before
            // StoreValues is called.
            this.WriteValue(ResourceLoader.LookupString(13660), 1);
            this.WriteValue(ResourceLoader.LookupString(13723), 0);
            this.WriteValue(ResourceLoader.LookupString(13674), 0);
            this.StoreValues();
            this._mainWindow.ShowNotification(ResourceLoader.LookupString(13729), NotificationType.Success, 4);
            this.DisableTraffic();
            // Convert.ToInt32 turns a null read into 0 and throws on a value it cannot convert,
            // which happens after the values have already been stored.
            this.SpeedLevel = Convert.ToInt32(this.ReadValue(ResourceLoader.LookupString(13654), true));
            this.GUIColourScheme();
         }
      }

      /// <summary>
      /// This follows the same steps as ConfirmUserReset with a longer, paced write sequence, and it
      /// stores the read-back in SPHY.
      /// </summary>
      private async void ConfirmFactoryReset()
      {
         MetroDialogSettings settings = new MetroDialogSettings
         {
            AffirmativeButtonText = ResourceLoader.LookupString(11223),
            NegativeButtonText = ResourceLoader.LookupString(11240)
         };
         this._mainWindow.ShowOverlay();
         MessageDialogResult messageDialogResult = await DialogManager.ShowMessageAsync(this._mainWindow, ResourceLoader.LookupString(11253), ResourceLoader.LookupString(11159), MessageDialogStyle.AffirmativeAndNegative, settings);
         this._mainWindow.HideOverlay();
         if (messageDialogResult == MessageDialogResult.Affirmative)
         {
            this.ClearTraffic();
            this.AllowTraffic();
            // Unlike the user reset, the first two writes go out back to back, and SetStatusText
            // clears the status text before the third write.
            this.WriteValue(ResourceLoader.LookupString(13659), 1);
            this.WriteValue(ResourceLoader.LookupString(13626), 0);
            this.SetStatusText(string.Empty);
            this.WriteValue(ResourceLoader.LookupString(13687), 0);
            // From here on, each of the 15 zero writes is followed by a 30 ms Thread.Sleep, so the
            // sequence adds at least 450 ms of pause. Thread.Sleep blocks whichever thread the
            // code resumed on after the await.
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13524), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13790), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13543), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13645), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13724), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13691), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13513), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13682), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13673), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13603), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13718), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13665), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(13615), 0);
            Thread.Sleep(30);
            this.WriteValue(ResourceLoader.LookupString(10784), 0);
            Thread.Sleep(30);
            // StoreFactoryResetValues takes the place of the StoreValues call used by the user
            // reset.
            this.StoreFactoryResetValues();
            this._mainWindow.ShowNotification(ResourceLoader.LookupString(10823), NotificationType.Success, 4);
            // This read-back happens before DisableTraffic, while write access is still open.
            // ConfirmUserReset reads after closing it.
            this.SPHY = Convert.ToInt32(this.ReadValue(ResourceLoader.LookupString(10943), true));
            this.DisableTraffic();
            // In both flows GUIColourScheme is the last call, made after the read-back property
            // has been set.
            this.GUIColourScheme();
         }
      }
   }
}
