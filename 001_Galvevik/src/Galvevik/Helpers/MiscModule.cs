/*
 * Static helpers for a bus-traffic monitor: they export captured traffic and the event log to text
 * files, shorten paths for display, raise alerts on parameter failures and format byte arrays as
 * hex. The export methods share the static ExportFolder, which must hold a folder before they run,
 * and each records the file it wrote in a static path field only after writing finishes. The CAN
 * export reads Program.Communication.AsyncSendMessages, while the RS-485 and Modbus exports read
 * Program.ViewModel.TRAFFIC_MESSAGES, each holding a lock on that collection while enumerating it.
 * EncodeBytes supplies the hex text for CAN lines and rows, and the nested classes give the row
 * shapes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Galvevik.Helpers
{
    public static partial class MiscModule
    {

        /// <summary>
        /// Base folder for every export and for Log.txt. If it is null, Path.Combine throws, and
        /// the export methods catch that exception.
        /// </summary>
        internal static string ExportFolder;

        /// <summary>
        /// Set by ExportRs485Messages to the full path it wrote; left unchanged when that export
        /// fails.
        /// </summary>
        internal static string Rs485ExportFile;

        /// <summary>
        /// Set by ExportModbusMessages to the full path it wrote; left unchanged when that export
        /// returns false.
        /// </summary>
        internal static string ModbusExportFile;

        /// <summary>
        /// Full path of the settings file; the CAN export also stores its file's path here when it
        /// completes.
        /// </summary>
        internal static string SettingsFile;

        /// <summary>
        /// Folder, with its separator, that the save dialogs start in; SaveEventLog stores the full
        /// path of the Log.txt it wrote here.
        /// </summary>
        internal static string DefaultSaveFolder;

        internal const string MantracanBus = "MANTRACAN";

        internal const string CanOpenBus = "CANOPEN";

        internal const string ModbusBus = "MODBUS";

        internal const string MantrabusBus = "MANTRABUS";

        internal const string SerialBus = "SERIAL";

        internal const string Ds485Bus = "DS485";

        /// <summary>
        /// Wraps PathCompactPathEx. output receives the result and path is the source path.
        /// maxChars is the character budget including the terminating null, and flags is the flags
        /// argument, which ShortenPath passes as 0.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "PathCompactPathEx", CharSet = CharSet.Auto)]
        private static extern bool CompactPath([Out] StringBuilder output, string path, int maxChars, int flags);

        /// <summary>
        /// Writes every queued send packet to Export_CAN_yyyyMMdd_HH-mm.txt. Two exports in the
        /// same minute share a name, and the second overwrites the first. Packets whose
        /// ExpirationTime has passed are also posted to MANTRACAN_MESSAGES as TIMEOUT rows.
        /// </summary>
        internal static void ExportCanMessages()
        {
            // Any exception, such as a null ExportFolder or a write error, is swallowed, so the
            // caller gets no signal and SettingsFile keeps its previous value.
            try
            {
                FileInfo fileInfo = new FileInfo(Path.Combine(MiscModule.ExportFolder, "Export_CAN_"+ DateTime.Now.ToString("yyyyMMdd_HH-mm") +".txt"));
                Debug.WriteLine("Export path: " + fileInfo.FullName);
                // Constructing a StreamWriter from a path creates the file or truncates an
                // existing one. The using block closes the file before SettingsFile is assigned.
                using (StreamWriter streamWriter = new StreamWriter(fileInfo.FullName))
                {
                    // The lock only excludes other code that also locks this queue, which keeps
                    // such code from changing the list while foreach enumerates it.
                    lock (Program.Communication.AsyncSendMessages)
                    {
                        foreach (MantraCAN.PACKET packet in Program.Communication.AsyncSendMessages)
                        {
                            // The test is strictly greater, so a packet whose ExpirationTime
                            // equals the current moment counts as expired.
                            if (packet.ExpirationTime > DateTime.Now)
                            {
                                streamWriter.WriteLine(packet.TimeStamp.ToString("HH:mm:ss: ") + " (" + ((packet.ID >= 0U) ? ("0x" + packet.ID.ToString("X4")) : "undefined") + ") " + MiscModule.EncodeBytes(packet.Data, ""));
                            }
                            else
                            {
                                streamWriter.WriteLine(packet.TimeStamp.ToString("HH:mm:ss: ") + " (" + ((packet.ID >= 0U) ? ("0x" + packet.ID.ToString("X4")) : "undefined") + ") " + MiscModule.EncodeBytes(packet.Data, ""));
                                // HexSource and HexSourceFormatted differ only in the separator:
                                // for bytes 01 20 FF they are "2* | 0120FF" and "2* | 01 20 FF".
                                // Because item is declared inside the loop, each dispatched
                                // delegate adds its own row.
                                MiscModule.MantracanMessage item = new MiscModule.MantracanMessage
                                {
                                    Timestamp = packet.TimeStamp,
                                    Content = string.Concat(new string[]
                                    {
                                        "| ID:",
                                        packet.ID.ToString("X4"),
                                        " | DATA: ",
                                        MiscModule.EncodeBytes(packet.Data, ""),
                                        " | TIMEOUT"
                                    }),
                                    ID = packet.ID.ToString("X4"),
                                    HexSource = MiscModule.EncodeBytes(packet.Data, ""),
                                    HexSourceFormatted = MiscModule.EncodeBytes(packet.Data, " "),
                                    Type = "TIMEOUT"
                                };
                                // Rows of MANTRACAN_MESSAGES are added on the UI thread. Invoke blocks
                                // this loop, with the lock still held, until the add has run.
                                Application.Current.Dispatcher.Invoke(new Action(delegate
                                {

                                    Program.ViewModel.MANTRACAN_MESSAGES.Add(item);
                                }), new object[0]);
                            }
                        }
                    }
                }
                MiscModule.SettingsFile = fileInfo.FullName;
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Writes the Content of each traffic row that contains filter to Export_RS485_ with the
        /// date and HH-mm, one row per line. Any exception, including a null filter failing at
        /// Replace, is swallowed and leaves Rs485ExportFile unchanged.
        /// </summary>
        internal static void ExportRs485Messages(string filter)
        {
            try
            {
                // TrafficMessage.Content turns both \r and \n into " | ", so rows never hold line
                // breaks; a filter that still contains a line break after this step matches no
                // row.
                filter = filter.Replace("\r", "\n");
                FileInfo fileInfo = new FileInfo(Path.Combine(MiscModule.ExportFolder, "Export_RS485_"+ DateTime.Now.ToString("yyyyMMdd_HH-mm") +".txt"));
                Debug.WriteLine("Export path: " + fileInfo.FullName);
                using (StreamWriter streamWriter = new StreamWriter(fileInfo.FullName))
                {
                    lock (Program.ViewModel.TRAFFIC_MESSAGES)
                    {
                        // The query is lazy, so Contains runs on each row during the foreach,
                        // while the lock is still held.
                        foreach (MiscModule.TrafficMessage trafficMessage in from s in Program.ViewModel.TRAFFIC_MESSAGES
                                                                             where s.Content.Contains(filter)
                                                                             select s)
                        {
                            streamWriter.WriteLine(trafficMessage.Content);
                        }
                    }
                }
                MiscModule.Rs485ExportFile = fileInfo.FullName;
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Filters the same way as the RS-485 export, then appends the event log from GetEventLog.
        /// Returns false on any failure, including one raised inside the appending task.
        /// </summary>
        internal static bool ExportModbusMessages(string filter)
        {
            try
            {
                filter = filter.Replace("\r", "\n");
                FileInfo fileInfo = new FileInfo(Path.Combine(MiscModule.ExportFolder, "Export_MODBUS_"+ DateTime.Now.ToString("yyyyMMdd_HH-mm") +".txt"));
                Debug.WriteLine("Export path: " + fileInfo.FullName);
                List<string> data;
                using (StreamWriter streamWriter = new StreamWriter(fileInfo.FullName))
                {
                    lock (Program.ViewModel.TRAFFIC_MESSAGES)
                    {
                        foreach (MiscModule.TrafficMessage trafficMessage in from s in Program.ViewModel.TRAFFIC_MESSAGES
                                                                             where s.Content.Contains(filter)
                                                                             select s)
                        {
                            streamWriter.WriteLine(trafficMessage.Content);
                        }
                    }
                    // GetEventLog returns a new list, so the lock inside the task only excludes
                    // other code that holds this same list.
                    data = MiscModule.GetEventLog();
                    // The task writes to the open writer while this thread blocks on Wait. Wait
                    // must return before the using block ends, because the writer is disposed
                    // there and a task still writing would then fail.
                    Task observer = Task.Run(delegate
                    {
                        lock (data)
                        {
                            streamWriter.WriteLine("------------------------------------------------");
                            // The header has no separator between the timestamp and "Event Log",
                            // and the "G" format follows the current culture's general date and
                            // long time pattern.
                            streamWriter.WriteLine(DateTime.Now.ToString("G") + "Event Log");
                            foreach (string value in data)
                            {
                                streamWriter.WriteLine(value);
                            }
                        }
                    });
                    observer.Wait();
                }
                MiscModule.ModbusExportFile = fileInfo.FullName;
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites Log.txt in the export folder with the filtered event log. On success it
        /// records the path in DefaultSaveFolder and returns true; any exception gives false.
        /// </summary>
        internal static bool SaveEventLog()
        {
            bool result;
            try
            {
                FileInfo fileInfo = new FileInfo(Path.Combine(MiscModule.ExportFolder, "Log.txt"));
                Debug.WriteLine("Save path: " + fileInfo.FullName);
                using (StreamWriter streamWriter = new StreamWriter(fileInfo.FullName))
                {
                    List<string> list = MiscModule.GetEventLog();
                    // Same pattern as the Modbus export: the task writes, this thread waits, and
                    // the writer stays open until Wait returns.
                    Task observer = Task.Run(delegate
                    {
                        lock (list)
                        {
                            streamWriter.WriteLine(DateTime.Now.ToString("G") + "Event Log");
                            foreach (string value in list)
                            {
                                streamWriter.WriteLine(value);
                            }
                        }
                    });
                    observer.Wait();
                }
                MiscModule.DefaultSaveFolder = fileInfo.FullName;
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Asks PathCompactPathEx for a form of path that fits within maxLength characters. A false
        /// return or an exception from the native call, including a failure to load shlwapi, gives
        /// back path unchanged.
        /// </summary>
        internal static string ShortenPath(string path, int maxLength)
        {
            // The StringBuilder constructor throws on a negative capacity, and Math.Max avoids
            // that here. For a positive maxLength the capacity equals the budget passed to the
            // native call.
            StringBuilder stringBuilder = new StringBuilder(Math.Max(maxLength, 1));
            try
            {
                if (!MiscModule.CompactPath(stringBuilder, path, maxLength, 0))
                {
                    throw new Exception("Unable to compact path");
                }
            }
            catch
            {
                return path;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds a new list on each call. Exact duplicate lines are removed first, and then every
        /// line containing either of the two start/stop status texts is dropped.
        /// </summary>
        internal static List<string> GetEventLog()
        {
            return (from s in Program.Communication.EventLogger.Distinct<string>()
                    where !s.Contains("Stopped checking messages!") && !s.Contains("Started checking messages!")
                    select s).ToList<string>();
        }

        /// <summary>
        /// Logs a parameter failure for node and queues an alert if Log.Debug returns non-empty
        /// text. With apply true it reports a failed apply and puts 1 in NodeRegisterValues; with
        /// false it reports a failed load and puts 2. Both cases record the write register "40020".
        /// </summary>
        internal static void LogParameterFailure(int node, bool apply = true)
        {
            if (apply)
            {
                // These nested collection initializers call Add on the lists
                // ApplicationStatusMessage already holds, without creating new ones, so those
                // lists must be non-null once its constructor returns.
                string text = Log.Debug(new LogMessage
                {
                    Message = "Failed to apply parameter changes",
                    Application = "Node " + node.ToString(),
                    ApplicationStatusMessage = new ApplicationStatusMessage((NodeRegister)node)
                    {
                        NodeRegisterWrites = 
                        {
                            "40020"
                        },
                        NodeRegisterValues = 
                        {
                            1
                        }
                    }
                }, null);
                // An empty result skips the alert. A null result is not equal to "", so it still
                // raises an alert whose text entries carry null.
                if (text != "")
                {
                    // The kind is an integer cast to AlertBase.Alert.AlertKind. Texts holds five
                    // entries in fixed positions, and the third is null.
                    AlertBase.Alert alert = new AlertBase.Alert((AlertBase.Alert.AlertKind)4096, false);
                    alert.Texts = new string[]
                    {
                        "Mantra Error : Failed apply parameters " + DateTime.Now.ToString("G"),
                        text,
                        null,
                        "CAN Message Exception : " + text,
                        "#FF000000"
                    };
                    // Enqueue runs on a new background thread, so this method returns without
                    // waiting and the thread does not keep the process alive. Alerts from separate
                    // calls may reach the queue in either order.
                    new Thread(delegate ()
                    {
                        Program.ViewModel.MessageQueue.Enqueue(alert);
                    })
                    {
                        IsBackground = true,
                        Priority = ThreadPriority.Normal
                    }.Start();
                    return;
                }
            }
            else
            {
                string text2 = Log.Debug(new LogMessage
                {
                    Message = "Failed to load parameters",
                    Application = "Node " + node.ToString(),
                    ApplicationStatusMessage = new ApplicationStatusMessage((NodeRegister)node)
                    {
                        NodeRegisterWrites = 
                        {
                            "40020"
                        },
                        NodeRegisterValues = 
                        {
                            2
                        }
                    }
                }, null);
                if (text2 != "")
                {
                    AlertBase.Alert alert2 = new AlertBase.Alert((AlertBase.Alert.AlertKind)4096, false);
                    alert2.Texts = new string[]
                    {
                        "Mantra Error : Failed load parameters " + DateTime.Now.ToString("G"),
                        text2,
                        null,
                        "CAN Message Exception : " + text2,
                        "#FF000000"
                    };
                    new Thread(delegate ()
                    {
                        Program.ViewModel.MessageQueue.Enqueue(alert2);
                    })
                    {
                        IsBackground = true,
                        Priority = ThreadPriority.Normal
                    }.Start();
                }
            }
        }

        /// <summary>
        /// Returns "&lt;count&gt;&lt;mark&gt; | &lt;hex&gt;", where the hex is BitConverter's
        /// uppercase pairs joined by separator. For hex pairs, the count is the number of bytes
        /// whose high digit is not 0. The mark is "*" when the count's decimal text contains no
        /// digit 0. For bytes 01 20 FF the count is 2 and the result is "2* | 0120FF".
        /// </summary>
        internal static string EncodeBytes(byte[] data, string separator = "")
        {
            // An empty array gives empty text, which fails the length check below and returns the
            // fixed wrong-size message.
            string text = (data != null) ? BitConverter.ToString(data).Replace("-", separator).ToUpper() : "NULL STRING";
            if (text.Length >= 2)
            {
                int num = 0;
                // The step covers one pair plus its separator, so i lands on the high digit of
                // each byte: with " " as separator, "01 20 FF" is read at positions 0, 3 and 6.
                for (int i = 0; i < text.Length; i += 2 + separator.Length)
                {
                    // Pairs 20 and 2A are counted at once. Any other pair whose high digit is 0 is
                    // left out. Every remaining pair reaches the last test, where each hex digit
                    // sorts at or above the apostrophe and so is counted.
                    if (text[i] == '2' && (text[i + 1] == '0' || text[i + 1] == 'A'))
                    {
                        num++;
                    }
                    else if (text[i] == '0')
                    {
                    }
                    else if (text[i + 1] >= 'A' && text[i + 1] <= 'Z' && !new List<char>
                    {
                        '0',
                        '9',
                        'A',
                        'B',
                        'C',
                        'D',
                        'E',
                        'F'
                    }.Contains(text[i + 1]))
                    {
                        num++;
                    }
                    else if (text[i + 1] <= ' ' || text[i + 1] >= '\'')
                    {
                        num++;
                    }
                }
                // The mark depends on the digits, not on the size: counts 0, 10 and 20 get no "*",
                // while 1 to 9 and 11 to 19 get one.
                return num.ToString() + (num.ToString().Contains("0") ? "" : "*") + " | " + text;
            }
            return "Data is the wrong size for a node";
        }
        /// <summary>
        /// Plain property bag for a CANopen row; unlike MantracanMessage, it has no
        /// separator-formatted hex field.
        /// </summary>
        public class CanOpenMessage
        {
            private DateTime _Timestamp;

            private string _ID;

            private string _HexSource;

            private string _Type;

            private string _Content;
            public DateTime Timestamp
            {
                get
                {
                    return this._Timestamp;
                }
                set
                {
                    this._Timestamp = value;
                }
            }

            public string ID
            {
                get
                {
                    return this._ID;
                }
                set
                {
                    this._ID = value;
                }
            }

            public string HexSource
            {
                get
                {
                    return this._HexSource;
                }
                set
                {
                    this._HexSource = value;
                }
            }

            public string Type
            {
                get
                {
                    return this._Type;
                }
                set
                {
                    this._Type = value;
                }
            }

            public string Content
            {
                get
                {
                    return this._Content;
                }
                set
                {
                    this._Content = value;
                }
            }
        }

        /// <summary>
        /// Row type of MANTRACAN_MESSAGES. ExportCanMessages fills one for each expired packet with
        /// Type "TIMEOUT" and Content such as "| ID:01A3 | DATA: 2* | 0120FF | TIMEOUT".
        /// </summary>
        public class MantracanMessage
        {
            private DateTime _Timestamp;

            private string _ID;

            private string _HexSource;

            private string _HexSourceFormatted;

            private string _Type;

            private string _Content;

            public DateTime Timestamp
            {
                get
                {
                    return this._Timestamp;
                }
                set
                {
                    this._Timestamp = value;
                }
            }

            public string ID
            {
                get
                {
                    return this._ID;
                }
                set
                {
                    this._ID = value;
                }
            }

            public string HexSource
            {
                get
                {
                    return this._HexSource;
                }
                set
                {
                    this._HexSource = value;
                }
            }

            public string HexSourceFormatted
            {
                get
                {
                    return this._HexSourceFormatted;
                }
                set
                {
                    this._HexSourceFormatted = value;
                }
            }

            public string Type
            {
                get
                {
                    return this._Type;
                }
                set
                {
                    this._Type = value;
                }
            }

            public string Content
            {
                get
                {
                    return this._Content;
                }
                set
                {
                    this._Content = value;
                }
            }
        }

        /// <summary>
        /// Row type of TRAFFIC_MESSAGES, which the RS-485 and Modbus exports filter and write by
        /// Content.
        /// </summary>
        public class TrafficMessage
        {
            private DateTime _Timestamp;

            private string _Text;

            private BitmapImage _DirectionImage;

            private int _DataType;

            private string _Data;

            private string _Content;
            public DateTime Timestamp
            {
                get
                {
                    return this._Timestamp;
                }
                set
                {
                    this._Timestamp = value;
                }
            }

            public string Text
            {
                get
                {
                    return this._Text;
                }
                set
                {
                    this._Text = value;
                }
            }

            public BitmapImage DirectionImage
            {
                get
                {
                    return this._DirectionImage;
                }
                set
                {
                    this._DirectionImage = value;
                }
            }

            public int DataType
            {
                get
                {
                    return this._DataType;
                }
                set
                {
                    this._DataType = value;
                }
            }

            public string Data
            {
                get
                {
                    return this._Data;
                }
                set
                {
                    this._Data = value;
                }
            }

            /// <summary>
            /// Built from Text and Data on each read: both kinds of line break become " | ", and "
            /// | " is appended unless the result already ends in a space. Text "TX" with Data "AB"
            /// gives "TXAB | ". Data "AB\r\n" gives "TXAB |  | ", left as is. Null or empty Text
            /// and Data give " | ".
            /// </summary>
            public string Content
            {
                get
                {
                    string text = (this.Text + this.Data).Replace("\r", " | ").Replace("\n", " | ");
                    return "" + ((text.Length > 0 && text[text.Length - 1] == 32) ? text : (text + " | "));
                }
                set
                {
                    this._Content = value;
                }
            }
        }

        /// <summary>
        /// Combo box entry: Value is the payload, and ToString supplies the text the list shows.
        /// </summary>
        public class ComboBoxListItem
        {
            private string _Text;

            private object _Value;

            private string _DisplayText;
            public string Text
            {
                get
                {
                    return this._Text;
                }
                set
                {
                    this._Text = value;
                }
            }

            public object Value
            {
                get
                {
                    return this._Value;
                }
                set
                {
                    this._Value = value;
                }
            }

            public string DisplayText
            {
                get
                {
                    return this._DisplayText;
                }
                set
                {
                    this._DisplayText = value;
                }
            }

            public ComboBoxListItem()
            {
            }

            /// <summary>
            /// Without a DisplayText the item shows its Text; an empty DisplayText shows nothing.
            /// </summary>
            public ComboBoxListItem(object Value, string Text, string DisplayText = null)
            {
                this._Value = Value;
                this._Text = Text;
                this._DisplayText = DisplayText ?? Text;
            }

            /// <summary>
            /// Returns DisplayText, which stays null after the parameterless constructor until it
            /// is assigned.
            /// </summary>
            public override string ToString()
            {
                return this.DisplayText;
            }
        }
        /// <summary>
        /// Unspecified is 0, so a BusType field that has not been assigned reads as Unspecified.
        /// </summary>
        internal enum BusType
        {
            Unspecified,
            MantraCan,
            CanOpen,
            Modbus
        }
    }
}
