using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Threading;
using System.Security.Principal;
using Microsoft.Win32;
using Arction.Wpf.Charting.SeriesXY;
using MahApps.Metro.Controls;
using Arction.Wpf.Charting.Views.ViewXY;
using Arction.Wpf.Charting;
using System.Windows.Controls.Primitives;
using Galvevik.Helpers;
using Galvevik.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace Galvevik
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : MetroWindow
    {
    }
}
