using System.Collections.Concurrent;
using Galvevik.Helpers;

namespace Galvevik.ViewModels
{
    public partial class MainViewModel
    {
        /// <summary>
        /// Alerts that MiscModule.SetMode queues from its own threads.
        /// </summary>
        internal ConcurrentQueue<AlertBase.Alert> MessageQueue { get; } = new ConcurrentQueue<AlertBase.Alert>();
    }
}
