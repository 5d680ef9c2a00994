using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using Galvevik.ViewModels;

namespace Galvevik.Helpers
{
    /// <summary>
    /// The program's shared state that MiscModule's exports and alerts work on: the CAN packets
    /// queued for sending, the event log, and the main window's view model.
    /// </summary>
    internal static class Program
    {
        internal static readonly CommunicationState Communication = new CommunicationState();

        /// <summary>
        /// The main window's DataContext, read on the UI thread, so MiscModule's own threads can
        /// use it too.
        /// </summary>
        internal static MainViewModel ViewModel
        {
            get
            {
                return Application.Current.Dispatcher.Invoke(() => (MainViewModel)Application.Current.MainWindow.DataContext);
            }
        }

        internal sealed class CommunicationState
        {
            /// <summary>
            /// Packets waiting to be sent; users lock the list while they walk it.
            /// </summary>
            internal readonly List<MantraCAN.PACKET> AsyncSendMessages = new List<MantraCAN.PACKET>();

            /// <summary>
            /// The event log, one line an entry in the order written (Log.Debug adds to it).
            /// </summary>
            internal readonly ConcurrentQueue<string> EventLogger = new ConcurrentQueue<string>();
        }
    }

    internal static class MantraCAN
    {
        /// <summary>
        /// One CAN frame to send: identifier, data bytes, when it was queued and when it expires.
        /// </summary>
        internal sealed class PACKET
        {
            internal uint ID;

            internal byte[] Data;

            internal DateTime TimeStamp;

            internal DateTime ExpirationTime;
        }
    }
}
