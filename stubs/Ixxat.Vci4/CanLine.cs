// Stands in for the IXXAT VCI4 .NET API (Ixxat.Vci4.Bal.Can): the members the PelriRio driver
// uses besides those of CanChannel.cs: the line's acceptance filter and reset, the channel and
// line status, and reading all waiting messages at once.
using System.Collections.Generic;
using CanDevice;

namespace Ixxat.Vci4.Bal.Can
{
    public enum CanFilter
    {
        Std,
    }

    /// <summary>The controller status flags (none set: the line runs without errors).</summary>
    public enum CanCtrlStatus
    {
    }

    public struct CanChannelStatus
    {
        /// <summary>Receive FIFO load in percent.</summary>
        public byte ReceiveFifoLoad { get; internal set; }

        /// <summary>Transmit FIFO load in percent.</summary>
        public byte TransmitFifoLoad { get; }
    }

    public struct CanLineStatus
    {
        /// <summary>Bus load in percent.</summary>
        public byte Busload { get; internal set; }

        public CanCtrlStatus ControllerStatus { get; internal set; }
    }

    public partial interface ICanChannel
    {
        CanChannelStatus ChannelStatus { get; }
        CanLineStatus LineStatus { get; }
    }

    public partial interface ICanControl
    {
        void ResetLine();
        void SetAccFilter(CanFilter select, uint code, uint mask);
    }

    public partial interface ICanMessageReader
    {
        int ReadMessages(out ICanMessage[] messages);
    }

    internal sealed partial class CanChannel
    {
        /// <summary>The line of the adapter this channel was opened on.</summary>
        internal CanControl Line { get; set; }

        /// <summary>
        /// The receive FIFO load counts the waiting frames against a FIFO of 100; the simulated
        /// writer sends at once, so nothing waits to be sent.
        /// </summary>
        public CanChannelStatus ChannelStatus => new CanChannelStatus
        {
            ReceiveFifoLoad = (byte)System.Math.Min(100, port?.Count ?? 0),
        };

        /// <summary>The simulated bus takes no time and has no errors.</summary>
        public CanLineStatus LineStatus => new CanLineStatus();

        public int ReadMessages(out ICanMessage[] messages)
        {
            var list = new List<ICanMessage>();
            while (ReadMessage(out ICanMessage message)) list.Add(message);
            messages = list.ToArray();
            return messages.Length;
        }
    }

    internal sealed partial class CanControl
    {
        private uint filterCode;
        private uint filterMask;

        /// <summary>Resetting the line also opens its filter again.</summary>
        public void ResetLine()
        {
            filterCode = 0;
            filterMask = 0;
        }

        /// <summary>
        /// Standard frames pass when their identifier matches code in every bit set in mask;
        /// extended frames are not filtered.
        /// </summary>
        public void SetAccFilter(CanFilter select, uint code, uint mask)
        {
            filterCode = code;
            filterMask = mask;
        }

        internal bool Accepts(CanFrame frame)
        {
            return frame.Extended || (frame.Id & filterMask) == (filterCode & filterMask);
        }
    }
}
