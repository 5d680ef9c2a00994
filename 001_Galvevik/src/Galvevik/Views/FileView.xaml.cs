/*
 * A WPF user control with a constructor that loads its XAML layout and a mouse-enter handler that
 * moves keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Management;
using System.IO;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Windows.Threading;
using Microsoft.Win32;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for File.xaml
    /// </summary>
    public partial class FileView : UserControl
    {
        public FileView()
        {
            InitializeComponent();
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            // Focus always goes to the element named NameFileView.
            this.NameFileView.Focus();
        }
    }
}
