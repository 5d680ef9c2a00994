using System;

namespace PluginInterface
{
    /// <summary>
    /// Event args for raw messages from the radio 
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Create the event.
        /// </summary>
        /// <param name="id">The 11-bit message ID</param>
        /// <param name="data">A byte array containing the message body</param>
        /// <param name="timestamp">The computer's current UTC time.</param>
        public MessageReceivedEventArgs(int id, byte[] data, DateTime timestamp)
        {
            // Data is kept as the given array reference, so changes made by the sender after
            // raising are visible to handlers.
            ID = id;
            Data = data;
            // Timestamp is set by the caller and cannot be changed by handlers afterwards.
            Timestamp = timestamp;
        }

        /// <summary>
        /// The message ID
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// The message data
        /// </summary>
        public byte[] Data { get; private set; }
        /// <summary>
        /// The timestamp (taken from the computer - not the base station)
        /// </summary>
        public DateTime Timestamp { get; private set; }
    }
}
