// Stands in for SkiaSharp.Extended.UI.Controls (SKLottieView).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace SkiaSharp.Extended.UI.Controls;

/// <summary>
/// Plays a Lottie animation: one run lasts Duration (taken from the source, or DefaultDuration when
/// the source cannot be read) and is repeated RepeatCount more times (-1 for ever); then Progress is
/// at the end and AnimationCompleted is raised. Setting Progress back to zero plays it again.
/// </summary>
public class SKLottieView : View
{
    /// <summary>
    /// The length used when the source gives none.
    /// </summary>
    public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(3);

    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(SKLottieImageSource), typeof(SKLottieView), default(SKLottieImageSource),
            propertyChanged: (bindable, _, _) => ((SKLottieView)bindable).Load());

    public static readonly BindableProperty IsAnimationEnabledProperty =
        BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(SKLottieView), true,
            propertyChanged: (bindable, _, _) => ((SKLottieView)bindable).Play());

    public static readonly BindableProperty RepeatCountProperty =
        BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(SKLottieView), 0);

    public static readonly BindableProperty ProgressProperty =
        BindableProperty.Create(nameof(Progress), typeof(TimeSpan), typeof(SKLottieView), TimeSpan.Zero,
            propertyChanged: (bindable, _, newValue) => ((SKLottieView)bindable).OnProgressChanged((TimeSpan)newValue));

    private bool _isEnding;
    private int _playCount;

    public SKLottieImageSource Source
    {
        get => (SKLottieImageSource)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public bool IsAnimationEnabled
    {
        get => (bool)GetValue(IsAnimationEnabledProperty);
        set => SetValue(IsAnimationEnabledProperty, value);
    }

    public int RepeatCount
    {
        get => (int)GetValue(RepeatCountProperty);
        set => SetValue(RepeatCountProperty, value);
    }

    public TimeSpan Progress
    {
        get => (TimeSpan)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }

    public TimeSpan Duration { get; private set; }

    public bool IsComplete { get; private set; }

    public event EventHandler AnimationCompleted;

    private void Load()
    {
        Duration = Source == null ? TimeSpan.Zero : Source.LoadDuration() ?? DefaultDuration;
        IsComplete = false;
        Play();
    }

    private void OnProgressChanged(TimeSpan progress)
    {
        if (_isEnding || progress != TimeSpan.Zero)
            return;

        IsComplete = false;
        Play();
    }

    /// <summary>
    /// Starts a play from the beginning; a play started earlier is dropped.
    /// </summary>
    private void Play()
    {
        var play = Interlocked.Increment(ref _playCount);

        if (!IsAnimationEnabled || IsComplete || Duration <= TimeSpan.Zero || RepeatCount < 0)
            return;

        // The end is reported on the thread that started the play, when it has a dispatcher.
        _ = EndAfterAsync(play, Duration * (RepeatCount + 1), Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread());
    }

    private async Task EndAfterAsync(int play, TimeSpan length, IDispatcher dispatcher)
    {
        await Task.Delay(length);

        void End()
        {
            if (play != _playCount || !IsAnimationEnabled)
                return;

            _isEnding = true;
            Progress = Duration;
            _isEnding = false;
            IsComplete = true;
            AnimationCompleted?.Invoke(this, EventArgs.Empty);
        }

        if (dispatcher != null)
            dispatcher.Dispatch(End);
        else
            End();
    }
}
