using System;

namespace PluginInterface
{
    /// <summary>
    /// Used by the library to create an exception.
    /// </summary>
    public class ObtadorLibraryException : Exception
    {
        /// <summary>
        /// Create an exception.
        /// </summary>
        /// <param name="args"></param>
        public ObtadorLibraryException(ObtadorLibraryExceptionArgs args) : base(args.Message)
        {

        }
    }

    /// <summary>
    /// Event args for the exception. Used to get error code and message made from the assembly.
    /// </summary>
    public class ObtadorLibraryExceptionArgs : EventArgs
    {
        /// <summary>
        /// Return code - not used in the assembly.
        /// </summary>
        internal readonly int ReturnCode;
        /// <summary>
        /// The error message.
        /// </summary>
        internal readonly string Message;

        /// <summary>
        /// Create the exception event.
        /// </summary>
        /// <param name="code">An error code</param>
        /// <param name="message">An error message</param>
        public ObtadorLibraryExceptionArgs(int code, string message)
        {
            // Stored for callers within the assembly; the exception built from these args carries
            // only Message as its text.
            ReturnCode = code;
            // A null message is passed straight to the Exception base constructor, so the default
            // message text is used.
            Message = message;
        }
    }
}
