// Stand-in for MahApps.Metro's DialogManager and its dialog types (package MahApps.Metro, not served
// here): a message dialog is a plain WPF MessageBox whose answer comes back, a progress dialog is a
// plain window with a progress bar.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; }

        public string NegativeButtonText { get; set; }

        public bool AnimateShow { get; set; }

        public bool AnimateHide { get; set; }
    }

    public class ProgressDialogController
    {
        private readonly Window dialog;
        private readonly ProgressBar bar;

        internal ProgressDialogController(Window dialog, ProgressBar bar)
        {
            this.dialog = dialog;
            this.bar = bar;
        }

        public double Maximum
        {
            set { dialog.Dispatcher.Invoke(() => bar.Maximum = value); }
        }

        public void SetProgress(double value)
        {
            dialog.Dispatcher.Invoke(() => bar.Value = value);
        }

        public Task CloseAsync()
        {
            dialog.Dispatcher.Invoke(dialog.Close);
            return Task.CompletedTask;
        }
    }

    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style, MetroDialogSettings settings)
        {
            var buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.YesNo;
            // Settings are ignored here, so custom button texts and animation flags never take
            // effect, and the modal MessageBox blocks the caller before an already completed task
            // is returned; MahApps shows an in-window dialog whose task completes when a button is
            // pressed.
            var answer = MessageBox.Show(window, message, title, buttons);
            return Task.FromResult(answer == MessageBoxResult.OK || answer == MessageBoxResult.Yes
                ? MessageDialogResult.Affirmative
                : MessageDialogResult.Negative);
        }

        /// <summary>
        /// isCancelable and settings are ignored in this stub.
        /// </summary>
        public static Task<ProgressDialogController> ShowProgressAsync(this MetroWindow window, string title, string message, bool isCancelable = false, MetroDialogSettings settings = null)
        {
            var bar = new ProgressBar { Height = 20, Minimum = 0, Maximum = 1 };
            var panel = new StackPanel { Margin = new Thickness(20) };
            panel.Children.Add(new TextBlock { Text = message, Margin = new Thickness(0, 0, 0, 10) });
            panel.Children.Add(bar);
            var dialog = new Window
            {
                Title = title,
                Content = panel,
                Owner = window,
                Width = 400,
                SizeToContent = SizeToContent.Height,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode.NoResize
            };
            dialog.Show();
            return Task.FromResult(new ProgressDialogController(dialog, bar));
        }
    }
}
