using System;
using System.Windows;
using Galvevik;
using Obtador.ELF2;

namespace Obtador.ELF2_Driver
{
    /// <summary>
    /// The factory view's device layer: its requests go to the driver the main window has
    /// selected, for the view model's node.
    /// </summary>
    internal static class Devices
    {
        internal static class TransferData
        {
            internal static readonly Transfer<eFactoryAdjustable> FactoryAdjustable = new Transfer<eFactoryAdjustable>();
            internal static readonly Transfer<eFactoryCalPoints> FactoryCalPoint1 = new Transfer<eFactoryCalPoints>();
            internal static readonly Transfer<eFactoryCalPoints> FactoryCalPoint2 = new Transfer<eFactoryCalPoints>();
        }
    }

    internal sealed class Transfer<T> where T : Enum
    {
        /// <summary>
        /// Writes value to the command named by item and/or reads it back, as direction says.
        /// Returns the value read, or null when only written or when the driver refuses, which is
        /// shown as an error.
        /// </summary>
        internal string Request(eELF2RW direction, T item, string value)
        {
            var window = (Window1)Application.Current.MainWindow;
            uint canId = window.deviceModel.globalCanID;
            try
            {
                if (direction != eELF2RW.Read)
                    window.canDevice.WriteCommand(item.ToString(), value, canId);
                return direction != eELF2RW.Write ? window.canDevice.ReadCommand(item.ToString(), canId) : null;
            }
            catch (Exception ex)
            {
                window.ShowNotification(ex.Message, Notifications.Wpf.NotificationType.Error, 5);
                return null;
            }
        }
    }
}
