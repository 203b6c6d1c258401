// Stands in for the phone's main (UI) thread and its MAUI dispatcher.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace PhoneHost;

/// <summary>
/// One thread that runs every piece of app code, in order, with itself as the synchronization
/// context, so awaits in the app come back to it as they would on the phone's main thread.
/// </summary>
public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider, IDisposable
{
    private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new();
    private readonly Thread _thread;

    public UiThread()
    {
        _thread = new Thread(Run) { IsBackground = true, Name = "Phone UI" };
        _thread.Start();
    }

    /// <summary>Raised with an exception that app code let escape on the UI thread.</summary>
    public event Action<Exception> Unhandled;

    public bool IsCurrent => Thread.CurrentThread == _thread;

    public bool IsDispatchRequired => !IsCurrent;

    private void Run()
    {
        SetSynchronizationContext(this);
        foreach (var (callback, state) in _queue.GetConsumingEnumerable())
        {
            try { callback(state); }
            catch (Exception ex) { Unhandled?.Invoke(ex); }
        }
    }

    public override void Post(SendOrPostCallback d, object state)
    {
        // Work posted after the phone is switched off is dropped.
        try { _queue.Add((d, state)); }
        catch (InvalidOperationException) { }
    }

    public override void Send(SendOrPostCallback d, object state)
    {
        if (IsCurrent) { d(state); return; }
        Invoke(() => d(state)).GetAwaiter().GetResult();
    }

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs the function on the UI thread and completes with its result.</summary>
    public Task<T> Invoke<T>(Func<T> func)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Post(_ =>
        {
            try { done.SetResult(func()); }
            catch (Exception ex) { done.SetException(ex); }
        }, null);
        return done.Task;
    }

    public Task Invoke(Action action) => Invoke(() => { action(); return true; });

    /// <summary>Runs the async function on the UI thread and completes when its task does.</summary>
    public async Task<T> InvokeAsync<T>(Func<Task<T>> func) => await (await Invoke(func));

    public Task InvokeAsync(Func<Task> func) => InvokeAsync(async () => { await func(); return true; });

    public bool Dispatch(Action action)
    {
        Post(_ => action(), null);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    public IDispatcher GetForCurrentThread() => this;

    public void Dispose() => _queue.CompleteAdding();

    /// <summary>A timer whose ticks run on the UI thread.</summary>
    private sealed class UiTimer : IDispatcherTimer
    {
        private readonly UiThread _ui;
        private Timer _timer;

        public UiTimer(UiThread ui) => _ui = ui;

        public TimeSpan Interval { get; set; }

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning => _timer != null;

        public event EventHandler Tick;

        public void Start()
        {
            if (_timer != null)
                return;
            _timer = new Timer(_ => _ui.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void OnTick()
        {
            if (_timer == null)
                return;
            if (!IsRepeating)
                Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
