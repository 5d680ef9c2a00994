/*
 * A WPF user control that loads its layout, gives focus to the element named NameUserView when the
 * pointer enters a control, and computes a 32-bit CRC over a string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Management;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Windows.Threading;
using Microsoft.Win32;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for User.xaml
    /// </summary>
    public partial class UserView : UserControl
    {
        public UserView()
        {
            InitializeComponent();
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            this.NameUserView.Focus();
        }

        private void ExportSelectedUsersButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// MSB-first CRC-32 (the CRC-32/MPEG-2 parameters): polynomial 0x04C11DB7, initial value
        /// all ones, no reflection, no final XOR. An empty string returns 0xFFFFFFFF.
        /// </summary>
        private uint GetCrc32(string message)
        {
            uint polynomial = 0x04C11DB7;
            uint crc = uint.MaxValue;
            for (int i = 0; i < message.Length; i++)
            {
                // Only each char's low 8 bits reach the CRC; higher bits are shifted out of the
                // uint.
                crc = crc ^ ((uint)message[i] << 24);
                for (int j = 0; j < 8; j++)
                {
                    // If the top bit is clear, the CRC is only shifted; if it is set, it is
                    // shifted and then XORed with the polynomial.
                    if (((crc & 2147483648) >> 31) != 1)
                    {
                        crc = crc << 1;
                        continue;
                    }
                    crc = (crc << 1) ^ polynomial;
                }
            }
            return crc;
        }
    }
}
