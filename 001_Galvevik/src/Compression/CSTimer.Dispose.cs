using System;

namespace Compression
{
    internal sealed partial class CSTimer
    {
        /// <summary>
        /// Kills the native timer, so no tick follows, and raises Disposed once. Later calls do
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (timerId != 0)
            {
                timeKillEvent(timerId);
                timerId = 0;
            }
            disposed = true;
            EventHandler eventHandler = disposedHandler;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
