using Obtador;
using System;
using System.Windows;

namespace Galvevik
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : System.Windows.Application
  {
    internal StartupWindow startupWindow = new StartupWindow();

    public App()
    {
      startupWindow.Show();
      // The handler is added after the startup window is shown, so exceptions thrown before this
      // line are not reported.
      AppDomain.CurrentDomain.UnhandledException += OnException;
    }

    /// <summary>
    /// Hands over from the splash to the main window once the application has started.
    /// </summary>
    private void App_Startup(object sender, StartupEventArgs e)
    {
      new Window1().Show();
      startupWindow.Close();
    }

    private static void OnException(object sender, UnhandledExceptionEventArgs e)
    {
      CrashReporter.ReportCrash((Exception)e.ExceptionObject);
    }
  }
}
