// Stand-in for Notifications.Wpf (package Notifications.Wpf, not served here): a notification is a
// small plain window showing its title and message, closed when its expiration time has passed.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Notifications.Wpf
{
    public enum NotificationType
    {
        Information,
        Success,
        Warning,
        Error
    }

    public class NotificationContent
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public NotificationType Type { get; set; }
    }

    public class NotificationManager
    {
        public void Show(object content, TimeSpan? expirationTime = null)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var text = content is NotificationContent notification
                    ? notification.Title + Environment.NewLine + notification.Message
                    : content?.ToString();
                // The type only names the window here, where Notifications.Wpf draws each type as
                // a colored toast with its own icon.
                var window = new Window
                {
                    Title = (content as NotificationContent)?.Type.ToString(),
                    Content = new TextBlock { Text = text, Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap },
                    Width = 350,
                    SizeToContent = SizeToContent.Height,
                    ShowActivated = false,
                    Topmost = true,
                    ResizeMode = ResizeMode.NoResize
                };
                var timer = new DispatcherTimer { Interval = expirationTime ?? TimeSpan.FromSeconds(5) };
                timer.Tick += (s, e) => { timer.Stop(); window.Close(); };
                window.Show();
                timer.Start();
            }));
        }
    }
}
