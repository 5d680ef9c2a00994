// A device stand-in: one connection to the simulated CAN bus (stands in for an adapter's bus
// transceiver).
using System;
using System.Collections.Concurrent;

namespace CanDevice
{
    /// <summary>
    /// A connection to the bus: transmits frames to all other attachments and queues every frame
    /// the others transmit.
    /// </summary>
    public sealed class CanBusAttachment : IDisposable
    {
        private readonly CanBus bus;
        private readonly ConcurrentQueue<CanFrame> received = new ConcurrentQueue<CanFrame>();

        internal CanBusAttachment(CanBus bus)
        {
            this.bus = bus;
        }

        /// <summary>Raised for every received frame, after it was queued.</summary>
        public event Action<CanFrame> FrameReceived;

        /// <summary>The number of received frames not yet taken.</summary>
        public int Count => received.Count;

        public void Transmit(uint id, byte[] data, bool extended)
        {
            bus.Transmit(this, id, data, extended);
        }

        /// <summary>Takes the oldest received frame, if any.</summary>
        public bool TryReceive(out CanFrame frame)
        {
            return received.TryDequeue(out frame);
        }

        internal void Enqueue(CanFrame frame)
        {
            received.Enqueue(frame);
        }

        internal void Raise(CanFrame frame)
        {
            FrameReceived?.Invoke(frame);
        }

        public void Dispose()
        {
            bus.Detach(this);
        }
    }
}
