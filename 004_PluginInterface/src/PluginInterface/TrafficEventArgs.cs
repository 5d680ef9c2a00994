using System;

namespace PluginInterface
{
    /// <summary>
    /// Argument when message built with content received
    /// </summary>
    public class TrafficEventArgs : EventArgs
    {
        /// <summary>
        /// Create the event
        /// </summary>
        /// <param name="dataType">Data type of message</param>
        /// <param name="text">A text string containing the message</param>
        /// <param name="data">A byte array containing the message</param>
        /// <param name="timestamp">The computer's current UTC time</param>
        /// <param name="content">Message content - this is the same as dataType above</param>
        public TrafficEventArgs(int dataType, string text, byte[] data, DateTime timestamp, int content)
        {
            // DataType and Content are stored separately even though both describe the data type;
            // handlers can change either one independently.
            DataType = dataType;
            Text = text;
            // The byte array is held by reference. Text and Data are both publicly settable, so
            // one handler can alter what later handlers see.
            Data = data;
            // Timestamp is the only property with a private setter here, so it stays as given at
            // construction.
            Timestamp = timestamp;
            Content = content;
        }
        /// <summary>
        /// The data type of the message
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// A message as a text string.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The data within the message as a byte array
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// The timestamp - taken from the computer
        /// </summary>
        public DateTime Timestamp { get; private set; }
        /// <summary>
        /// The content (data type)
        /// </summary>
        public int Content { get; set; }
    }
}
