using System;

/// <summary>
/// The timer Communication starts, stops, sets and hooks ticks to; ticks come on a pool
/// thread, every 100 ms until SetInterval says otherwise.
/// </summary>
internal sealed class TickTimer
{
    private readonly System.Timers.Timer timer = new System.Timers.Timer(100);

    public event EventHandler Tick;

    public TickTimer()
    {
        timer.Elapsed += (sender, e) => Tick?.Invoke(this, EventArgs.Empty);
    }

    public void Start()
    {
        timer.Start();
    }

    public void Stop()
    {
        timer.Stop();
    }

    public void SetInterval(int milliseconds)
    {
        timer.Interval = milliseconds;
    }
}
