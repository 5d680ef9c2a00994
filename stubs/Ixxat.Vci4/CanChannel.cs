// Stands in for the IXXAT VCI4 .NET API (Ixxat.Vci4.Bal.Can): the CAN message channel with its
// reader and writer, and the CAN line control. A channel attaches to the simulated CAN bus
// (stubs/CanDevice) when activated: the writer puts frames on the bus, the reader takes every
// frame the others put on it.
using System;
using System.Threading;
using CanDevice;

namespace Ixxat.Vci4.Bal.Can
{
    public partial interface ICanChannel : IBalResource
    {
        void Initialize(ushort receiveFifoSize, ushort transmitFifoSize, bool exclusive);
        ICanMessageReader GetMessageReader();
        ICanMessageWriter GetMessageWriter();
        void Activate();
        void Deactivate();
    }

    public interface ICanChannel2 : IBalResource
    {
        void Initialize(ushort receiveFifoSize, ushort transmitFifoSize, uint filterSize, CanFilterModes filterMode, bool exclusive);
        ICanMessageReader GetMessageReader();
        ICanMessageWriter GetMessageWriter();
        void Activate();
        void Deactivate();
    }

    public partial interface ICanControl : IBalResource
    {
        void InitLine(CanOperatingModes operatingMode, CanBitrate bitrate);
        void StartLine();
    }

    public interface ICanControl2 : IBalResource
    {
        void InitLine(CanOperatingModes operatingMode, CanExtendedOperatingModes extendedOperatingMode, CanFilterModes stdFilterMode, uint stdFilterSize, CanFilterModes extFilterMode, uint extFilterSize, CanBitrate2 arbitrationBitrate, CanBitrate2 fastDataBitrate);
        void StartLine();
    }

    public partial interface ICanMessageReader : IDisposable
    {
        ushort Threshold { get; set; }
        void AssignEvent(AutoResetEvent autoResetEvent);
        bool ReadMessage(out ICanMessage message);
    }

    public interface ICanMessageWriter : IDisposable
    {
        ushort Threshold { get; set; }
        bool SendMessage(ICanMessage message);
    }

    internal sealed partial class CanChannel : ICanChannel, ICanChannel2, ICanMessageReader, ICanMessageWriter
    {
        private CanBusAttachment port;
        private AutoResetEvent receiveEvent;

        /// <summary>
        /// The sizes and flag are ignored here: received frames wait in an unbounded queue, unlike
        /// the VCI's FIFOs of the given size.
        /// </summary>
        public void Initialize(ushort receiveFifoSize, ushort transmitFifoSize, bool exclusive)
        {
        }

        public void Initialize(ushort receiveFifoSize, ushort transmitFifoSize, uint filterSize, CanFilterModes filterMode, bool exclusive)
        {
        }

        public ICanMessageReader GetMessageReader() => this;

        public ICanMessageWriter GetMessageWriter() => this;

        public void Activate()
        {
            if (port != null) return;
            port = CanBus.Instance.Attach();
            port.FrameReceived += frame =>
            {
                if (port != null && port.Count >= Threshold) receiveEvent?.Set();
            };
        }

        public void Deactivate()
        {
            port?.Dispose();
            port = null;
        }

        public ushort Threshold { get; set; } = 1;

        public void AssignEvent(AutoResetEvent autoResetEvent)
        {
            receiveEvent = autoResetEvent;
        }

        public bool ReadMessage(out ICanMessage message)
        {
            message = null;
            CanFrame frame;
            // Frames the line's acceptance filter refuses are taken and dropped.
            do
            {
                if (port == null || !port.TryReceive(out frame)) return false;
            }
            while (Line != null && !Line.Accepts(frame));
            var received = new CanMessage
            {
                TimeStamp = (uint)frame.TimeStamp,
                Identifier = frame.Id,
                ExtendedFrameFormat = frame.Extended,
                FrameType = CanMsgFrameType.Data,
                DataLength = (byte)frame.Data.Length,
            };
            frame.Data.CopyTo(received.Data, 0);
            message = received;
            return true;
        }

        /// <summary>
        /// False only when the channel is inactive; with no transmit FIFO here, it never fails for
        /// being full.
        /// </summary>
        public bool SendMessage(ICanMessage message)
        {
            if (port == null) return false;
            byte[] data = new byte[message.DataLength];
            for (int i = 0; i < data.Length; i++) data[i] = message[i];
            port.Transmit(message.Identifier, data, message.ExtendedFrameFormat);
            return true;
        }

        /// <summary>
        /// Reader and writer are this object, so disposing either deactivates the channel, unlike
        /// the VCI's own reader and writer objects.
        /// </summary>
        public void Dispose()
        {
            Deactivate();
        }
    }

    /// <summary>The line control; the simulated line needs no bit timing and is always on.</summary>
    internal sealed partial class CanControl : ICanControl, ICanControl2
    {
        public void InitLine(CanOperatingModes operatingMode, CanBitrate bitrate)
        {
        }

        public void InitLine(CanOperatingModes operatingMode, CanExtendedOperatingModes extendedOperatingMode, CanFilterModes stdFilterMode, uint stdFilterSize, CanFilterModes extFilterMode, uint extFilterSize, CanBitrate2 arbitrationBitrate, CanBitrate2 fastDataBitrate)
        {
        }

        /// <summary>
        /// Does nothing: frames pass from Activate on, whereas a VCI line carries none before
        /// StartLine.
        /// </summary>
        public void StartLine()
        {
        }

        public void Dispose()
        {
        }
    }
}
