using System;
using System.IO;
using System.Windows;

namespace Galvevik
{
  /// <summary>
  /// Reports an unhandled exception: appends it to crash.log in the user's local application
  /// data folder and tells the user.
  /// </summary>
  internal static class CrashReporter
  {
    internal static void ReportCrash(Exception exception)
    {
      string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galvevik", "crash.log");
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      File.AppendAllText(path, DateTime.Now.ToString("G") + Environment.NewLine + exception + Environment.NewLine);
      MessageBox.Show(exception.Message + Environment.NewLine + path, "Galvevik", MessageBoxButton.OK, MessageBoxImage.Error);
    }
  }
}
