// A device stand-in: the simulated CAN bus (stands in for the wires between CAN adapters and
// devices). Every adapter stand-in attaches to it; the simulated node sits on it.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CanDevice
{
    /// <summary>
    /// The one simulated CAN bus of the process. Any number of attachments receive every frame the
    /// others transmit, at once and in order.
    /// </summary>
    public sealed class CanBus
    {
        /// <summary>The bus all adapters of this process attach to.</summary>
        public static CanBus Instance { get; } = new CanBus();

        private readonly object gate = new object();
        private readonly List<CanBusAttachment> attachments = new List<CanBusAttachment>();
        private readonly Stopwatch clock = Stopwatch.StartNew();

        private CanBus()
        {
            Node = new SimulatedNode(this, 1);
        }

        /// <summary>The simulated node on this bus (node id 1).</summary>
        internal SimulatedNode Node { get; }

        /// <summary>Attaches a new listener/sender, e.g. an adapter's channel.</summary>
        public CanBusAttachment Attach()
        {
            var attachment = new CanBusAttachment(this);
            lock (gate) attachments.Add(attachment);
            return attachment;
        }

        internal void Detach(CanBusAttachment attachment)
        {
            lock (gate) attachments.Remove(attachment);
        }

        internal void Transmit(CanBusAttachment sender, uint id, byte[] data, bool extended)
        {
            lock (gate)
            {
                var frame = new CanFrame(id, (byte[])data.Clone(), extended, (ulong)(clock.Elapsed.Ticks / 10));
                var receivers = attachments.FindAll(a => a != sender);
                // First every receiver gets the frame queued, then handlers run (they may answer).
                foreach (var attachment in receivers) attachment.Enqueue(frame);
                foreach (var attachment in receivers) attachment.Raise(frame);
            }
        }
    }
}
