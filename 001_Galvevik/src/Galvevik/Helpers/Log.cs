using System;
using System.Collections.Generic;

namespace Galvevik.Helpers
{
    /// <summary>
    /// Register of a node, as a number.
    /// </summary>
    internal enum NodeRegister
    {
    }

    /// <summary>
    /// The registers written for a node and the value each was given, in the same order.
    /// </summary>
    internal sealed class ApplicationStatusMessage
    {
        internal NodeRegister Node;

        internal readonly List<string> NodeRegisterWrites = new List<string>();

        internal readonly List<int> NodeRegisterValues = new List<int>();

        internal ApplicationStatusMessage(NodeRegister node)
        {
            Node = node;
        }
    }

    internal sealed class LogMessage
    {
        internal string Message;

        internal string Application;

        internal ApplicationStatusMessage ApplicationStatusMessage;
    }

    internal static class Log
    {
        /// <summary>
        /// Adds one line to the event log (Program.Communication.EventLogger) and returns it: time,
        /// application, message, each register=value written, and the exception's message if any.
        /// </summary>
        internal static string Debug(LogMessage message, Exception exception)
        {
            string text = DateTime.Now.ToString("G") + " " + message.Application + ": " + message.Message;
            if (message.ApplicationStatusMessage != null)
            {
                for (int i = 0; i < message.ApplicationStatusMessage.NodeRegisterWrites.Count; i++)
                {
                    text += " " + message.ApplicationStatusMessage.NodeRegisterWrites[i] + "=" + message.ApplicationStatusMessage.NodeRegisterValues[i];
                }
            }
            if (exception != null)
            {
                text += " " + exception.Message;
            }
            Program.Communication.EventLogger.Enqueue(text);
            return text;
        }
    }

    internal static class AlertBase
    {
        /// <summary>
        /// An alert waiting to be shown: its kind, a flag, and its texts.
        /// </summary>
        internal sealed class Alert
        {
            internal enum AlertKind
            {
            }

            internal AlertKind Kind;

            internal bool Flag;

            internal string[] Texts;

            internal Alert(AlertKind kind, bool flag)
            {
                Kind = kind;
                Flag = flag;
            }
        }
    }
}
