// A device stand-in: the parameter frames of the simulated node (stands in for the embedded
// device the PelriRio driver talks to). A request is six bytes on any identifier: byte 0 the
// request (1 read, 2 write, 3 execute), byte 1 the parameter index, bytes 2-5 the value. The node
// answers on identifier + 1: byte 0 = 0x06 accept or 0x15 reject, byte 1 = the parameter index,
// bytes 2-5 the value it holds.
using System.Collections.Generic;
using System.Linq;

namespace CanDevice
{
    public partial class SimulatedNode
    {
        /// <summary>
        /// The node's parameters 0 to 127, each holding the value last written to it (as it came in
        /// bytes 2-5), all zero at the start.
        /// </summary>
        private readonly Dictionary<byte, byte[]> parameters = Enumerable.Range(0, 128).ToDictionary(index => (byte)index, index => new byte[4]);

        partial void AddHandlers()
        {
            handlers.Add(AnswerParameter);
        }

        /// <summary>
        /// A request for one of the node's parameters is accepted with the value the parameter then
        /// holds (a write keeps its value first); one for any other index is rejected.
        /// </summary>
        private bool AnswerParameter(CanFrame frame)
        {
            byte[] request = frame.Data;
            if (request.Length != 6 || request[0] < 1 || request[0] > 3) return false;

            byte[] answer = new byte[6];
            answer[1] = request[1];
            lock (parameters)
            {
                if (parameters.ContainsKey(request[1]) && request[0] == 2)
                    parameters[request[1]] = new[] { request[2], request[3], request[4], request[5] };
                if (parameters.TryGetValue(request[1], out byte[] value))
                {
                    answer[0] = 0x06;
                    value.CopyTo(answer, 2);
                }
                else answer[0] = 0x15;
            }
            Send(frame.Id + 1, answer, frame.Extended);
            return true;
        }
    }
}
