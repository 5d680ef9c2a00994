/*
 * Wraps the winmm multimedia timer as a component that raises Tick after a delay, either once or
 * repeatedly. Start reads Mode to choose periodic (Mode 1) or one-shot events, settles the
 * resolution and registers the timer with timeSetEvent. The native timer then calls Timer_Event on
 * its own thread, which waits for a whole millisecond, raises Tick and, for a one-shot with a
 * nonzero resolution, disposes the timer. Stop kills the native event and raises Stopped, and
 * SetInterval and SetResolution restart a running timer so new values apply. timerId is the
 * running flag all of these share: it is nonzero between a successful Start and Stop.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace Compression
{
    internal sealed partial class CSTimer : IComponent, IDisposable
    {
        /// <summary>
        /// Native entry points: timeGetDevCaps fills the caps struct with the allowed resolution
        /// range, timeSetEvent returns a nonzero event id on success and 0 on failure, and
        /// timeKillEvent cancels an event by that id.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern int timeGetDevCaps(ref CSTimer.Timers_caps caps, int size);

        [DllImport("winmm.dll")]
        private static extern int timeSetEvent(int delay, int resolution, CSTimer.TickCallback handler, int user, int eventType);

        [DllImport("winmm.dll")]
        private static extern int timeKillEvent(int id);

        /// <summary>
        /// Delay in milliseconds handed to timeSetEvent; 1000 after Initialize, and SetInterval
        /// turns 0 into 100 and rejects negatives.
        /// </summary>
        private int uDelay;

        /// <summary>
        /// Resolution in milliseconds for timeSetEvent. Start clamps it to the device range in Mode
        /// 1 and replaces it with the cached minimum in any other mode, so a value from
        /// SetResolution survives only in Mode 1. It is volatile because native callback threads
        /// read it.
        /// </summary>
        private volatile int uResolution;

        /// <summary>
        /// Native event id, where 0 means not running. Start returns early while it is nonzero, and
        /// SetInterval and SetResolution use it to decide whether to restart.
        /// </summary>
        private volatile int timerId;

        /// <summary>
        /// Counts the ticks of the current periodic run; each Start resets it to 0 and the
        /// callbacks add one per periodic tick.
        /// </summary>
        private volatile int periodicTicks;

        /// <summary>
        /// Held in a field so the delegate passed to timeSetEvent stays reachable for as long as
        /// native code may call it; a delegate kept only in a local could be collected while the
        /// timer still runs.
        /// </summary>
        private CSTimer.TickCallback timerProc;

        private CSTimer.TickCallback multithreadedProc;

        /// <summary>
        /// OnStopped runs this through the synchronizing object's Invoke.
        /// </summary>
        private CSTimer.EventRaiser eventRaiser;

        private bool disposed;

        /// <summary>
        /// Copied from Mode == 1 at each Start; the callbacks and Stop read it to tell periodic
        /// runs from one-shot ones.
        /// </summary>
        private volatile bool periodic;

        private ISynchronizeInvoke synchronizingObject;

        private ISite site;

        /// <summary>
        /// Static, so one copy serves every instance. Its fields stay 0 until the first Mode 1
        /// Start fills them, and a wPeriodMin of 0 is what triggers that fill.
        /// </summary>
        private static CSTimer.Timers_caps timeCaps;

        private EventHandler started;

        private EventHandler stopped;

        private EventHandler disposedHandler;

        public event EventHandler Disposed
        {
            // Lock-free add: combine against a snapshot and publish with CompareExchange, retrying
            // when another thread changed the field in between, so neither addition is lost.
            add
            {
                EventHandler eventHandler = disposedHandler;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref disposedHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = disposedHandler;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref disposedHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        public event EventHandler Started
        {
            // Started and Stopped guard their delegate fields with a lock on the instance, unlike
            // the compare-and-swap loop Disposed uses.
            add
            {
                lock (this)
                {
                    started = (EventHandler)Delegate.Combine(started, value);
                }
            }
            remove
            {
                lock (this)
                {
                    started = (EventHandler)Delegate.Remove(started, value);
                }
            }
        }

        public event EventHandler Stopped
        {
            add
            {
                lock (this)
                {
                    stopped = (EventHandler)Delegate.Combine(stopped, value);
                }
            }
            remove
            {
                lock (this)
                {
                    stopped = (EventHandler)Delegate.Remove(stopped, value);
                }
            }
        }

        /// <summary>
        /// Same effect as subscribing to Started, under the same lock.
        /// </summary>
        public void AddStartedHandler(EventHandler handler)
        {
            lock (this)
            {
                started = (EventHandler)Delegate.Combine(started, handler);
            }
        }

        public void RemoveStartedHandler(EventHandler handler)
        {
            lock (this)
            {
                started = (EventHandler)Delegate.Remove(started, handler);
            }
        }

        /// <summary>
        /// The container is added to before any field is set, so a null container throws before
        /// Initialize runs.
        /// </summary>
        public CSTimer(IContainer container)
        {
            container.Add(this);
            Initialize();
        }

        public CSTimer()
        {
            Initialize();
        }

        /// <summary>
        /// Defaults both constructors share: a 1000 ms delay, resolution 0, not running, Mode 0,
        /// and the callback delegates bound to this instance.
        /// </summary>
        private void Initialize()
        {
            uDelay = 1000;
            uResolution = 0;
            timerId = 0;
            Mode = 0;
            timerProc = Timer_Event;
            multithreadedProc = Multithreaded_Event;
            eventRaiser = Multithreaded_DoEvents;
        }

        public void Start()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            // Starting a timer that is already running does nothing, so Started is not raised
            // twice.
            if (timerId != 0)
            {
                return;
            }
            if (Mode == 1)
            {
                // The device caps are queried once per process; later Starts reuse the static
                // copy.
                if (timeCaps.wPeriodMin == 0)
                {
                    timeGetDevCaps(ref timeCaps, Marshal.SizeOf(timeCaps));
                }
                // Clamp to the device range. Example: with caps 1 to 1000000, a requested
                // resolution of 0 becomes 1 and 5 stays 5.
                if (uResolution < timeCaps.wPeriodMin)
                {
                    uResolution = timeCaps.wPeriodMin;
                }
                else if (uResolution > timeCaps.wPeriodMax)
                {
                    uResolution = timeCaps.wPeriodMax;
                }
            }
            else
            {
                // Outside Mode 1 the requested resolution is replaced by the cached minimum, which
                // is 0 if no Mode 1 Start has run yet.
                uResolution = timeCaps.wPeriodMin;
            }
            periodic = Mode == 1;
            periodicTicks = 0;
            // With resolution 0 no callback is registered, so the native timer calls nothing and
            // Stop raises the single Tick itself. The last argument selects periodic (1) or
            // one-shot (0) events.
            timerId = timeSetEvent(uDelay, uResolution, (uResolution > 0) ? timerProc : null, 0, periodic ? 1 : 0);
            if (timerId == 0)
            {
                throw new ApplicationException("Failed to start timer.");
            }
            OnStarted(EventArgs.Empty);
        }

        public void Stop()
        {
            if (timerId != 0)
            {
                // A return of 97 is reported as failure; timerId then stays set, so the timer
                // still counts as running.
                if (timeKillEvent(timerId) == 97)
                {
                    throw new ApplicationException("Failed to stop timer.");
                }
                timerId = 0;
                // A one-shot started with no callback gets its only Tick here, on the thread
                // calling Stop, after timerId has been cleared.
                if (!periodic && uResolution <= 0)
                {
                    Timer_Event(0, 0, 0, 0, 0);
                }
                OnStopped(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Native callback, run on a winmm thread. It spins until the clock's tick count is a whole
        /// multiple of one millisecond (10,000 ticks of 100 ns); at 12,345 ticks, for example, the
        /// remainder 2,345 keeps it spinning. It then raises Tick. A periodic run counts the tick
        /// and yields its time slice with Sleep(0), while a one-shot with a nonzero resolution
        /// calls Dispose(true) after its only tick.
        /// </summary>
        private void Timer_Event(int id, int msg, int user, int param1, int param2)
        {
            TimeSpan oneMillisecond = TimeSpan.FromMilliseconds(1.0);
            for (DateTimeOffset now = DateTimeOffset.Now; now.Ticks % oneMillisecond.Ticks > 0L; now = DateTimeOffset.Now)
            {
            }
            OnTick(EventArgs.Empty);
            if (!disposed && periodic)
            {
                periodicTicks++;
                Thread.Sleep(0);
            }
            if (!periodic && uResolution != 0)
            {
                Dispose(true);
            }
        }

        /// <summary>
        /// Same steps as Timer_Event; Initialize binds it to multithreadedProc.
        /// </summary>
        private void Multithreaded_Event(int id, int msg, int user, int param1, int param2)
        {
            TimeSpan oneMillisecond = TimeSpan.FromMilliseconds(1.0);
            for (DateTimeOffset now = DateTimeOffset.Now; now.Ticks % oneMillisecond.Ticks > 0L; now = DateTimeOffset.Now)
            {
            }
            OnTick(EventArgs.Empty);
            if (!disposed && periodic)
            {
                periodicTicks++;
                Thread.Sleep(0);
            }
            if (!periodic && uResolution != 0)
            {
                Dispose(true);
            }
        }

        /// <summary>
        /// Same steps as Timer_Event, but it passes the caller's EventArgs on to Tick; OnStopped
        /// runs it through the synchronizing object.
        /// </summary>
        private void Multithreaded_DoEvents(EventArgs e)
        {
            TimeSpan oneMillisecond = TimeSpan.FromMilliseconds(1.0);
            for (DateTimeOffset now = DateTimeOffset.Now; now.Ticks % oneMillisecond.Ticks > 0L; now = DateTimeOffset.Now)
            {
            }
            OnTick(e);
            if (!disposed && periodic)
            {
                periodicTicks++;
                Thread.Sleep(0);
            }
            if (!periodic && uResolution != 0)
            {
                Dispose(true);
            }
        }

        private void OnStarted(EventArgs e)
        {
            // Reading the field once means a handler removed on another thread cannot make the
            // null check and the call see different values.
            EventHandler eventHandler = started;
            if (eventHandler != null)
            {
                if (GetSyncTarget() != null && GetSyncTarget().InvokeRequired)
                {
                    object[] args = new object[]
                    {
                        this,
                        e
                    };
                    // BeginInvoke queues the handlers with (this, e) on the target's thread, and
                    // Start returns without waiting for them.
                    GetSyncTarget().BeginInvoke(eventHandler, args);
                    return;
                }
                eventHandler(this, e);
            }
        }

        private void OnStopped(EventArgs e)
        {
            EventHandler eventHandler = stopped;
            if (eventHandler != null)
            {
                // This path runs only when a synchronizing object needs invoking and the
                // resolution is 0: eventRaiser is invoked synchronously on the target's thread
                // with e, and the Stopped handlers are not called here. In every other case they
                // run on the current thread.
                if (GetSyncTarget() != null && GetSyncTarget().InvokeRequired && uResolution == 0)
                {
                    GetSyncTarget().Invoke(eventRaiser, new object[]
                    {
                        e
                    });
                    return;
                }
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called straight from the native callback or from Stop, so Tick handlers run on that
        /// thread; the synchronizing object is not used.
        /// </summary>
        private void OnTick(EventArgs e)
        {
            EventHandler eventHandler = Tick;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        public ISynchronizeInvoke GetSyncTarget()
        {
            return synchronizingObject;
        }

        public void SetSyncTarget(ISynchronizeInvoke target)
        {
            synchronizingObject = target;
        }

        public int GetInterval()
        {
            return uDelay;
        }

        /// <summary>
        /// Example: SetInterval(0) stores 100 ms. A running timer is stopped and started again so
        /// the native event uses the new delay, which raises Stopped and then Started.
        /// </summary>
        public void SetInterval(int interval)
        {
            if (interval < 0)
            {
                throw new ArgumentOutOfRangeException("interval");
            }
            if (interval == 0)
            {
                interval = 100;
            }
            uDelay = interval;
            if (timerId != 0)
            {
                Stop();
                Start();
            }
        }

        public int GetResolution()
        {
            return uResolution;
        }

        /// <summary>
        /// Start may change the stored value again, clamping it in Mode 1 and replacing it with the
        /// cached minimum otherwise.
        /// </summary>
        public void SetResolution(int resolution)
        {
            if (resolution < 0)
            {
                throw new ArgumentOutOfRangeException("resolution");
            }
            uResolution = resolution;
            if (timerId != 0)
            {
                Stop();
                Start();
            }
        }

        /// <summary>
        /// Read only by Start. Changing it while the timer runs takes effect after the next Stop
        /// and Start.
        /// </summary>
        // Mode's default, for the component designer's serialization.
        [DefaultValue(0)]
        public int Mode { get; set; }

        /// <summary>
        /// Reflects Mode as of the last Start, not the current Mode.
        /// </summary>
        public bool GetPeriodicMode()
        {
            return periodic;
        }

        /// <summary>
        /// Returns a copy of the shared caps; both fields are 0 until a Mode 1 Start has queried
        /// the device.
        /// </summary>
        public static CSTimer.Timers_caps GetCaps()
        {
            return timeCaps;
        }

        public event EventHandler Tick;

        public ISite Site
        {
            get
            {
                return site;
            }
            set
            {
                site = value;
            }
        }

        /// <summary>
        /// Forwards to Dispose(true), the same call a finished one-shot callback makes.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Sequential layout of two 4-byte ints, matching the two values the native call fills;
        /// Marshal.SizeOf gives 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Timers_caps
        {
            public int wPeriodMin;

            public int wPeriodMax;
        }

        /// <summary>
        /// Signature the native timer calls back with; Timer_Event and Multithreaded_Event match
        /// it.
        /// </summary>
        private delegate void TickCallback(int id, int msg, int user, int param1, int param2);

        private delegate void EventRaiser(EventArgs e);
    }
}
