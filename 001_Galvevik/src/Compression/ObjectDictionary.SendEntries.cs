/*
 * Sends CAN0FLUSH, then one CAN0TX command per entry through the main window, pausing 20 ms before
 * each; this blocks the calling thread for at least 20 ms per entry plus 50 ms.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Galvevik;

namespace Compression
{
    internal static partial class ObjectDictionary
    {
        internal static void SendEntries(List<ObjectEntry> entries)
        {
            (Application.Current.MainWindow as Window1).SendRawCommand("CAN0FLUSH");
            entries.ForEach(delegate (ObjectEntry e)
            {
                // For example, an entry named A1 whose GetLength gives 4 yields "CAN0TX 0 A1 1 [1]
                // 4".
                string text = "CAN0TX 0 " + e.Name + " 1 [1] " + e.GetLength() + "";
                Thread.Sleep(20);
                (Application.Current.MainWindow as Window1).SendRawCommand(text);
            });
            Thread.Sleep(50);
        }
    }
}
