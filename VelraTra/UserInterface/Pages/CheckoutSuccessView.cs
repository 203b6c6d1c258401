/*
 * Shows a checkout confirmation with the unlocked dock number, a live countdown, a Done button and
 * an optional button for unlocking more bikes. When navigated to, a thread-pool loop recomputes
 * the seconds left every half second from the construction time, writes them to the countdown
 * label on the main thread, and closes the map drawer once time runs out. The Done button, the
 * navigated-from callback and the popped callback all cancel one shared source that the loop
 * checks, so any of them stops it; the source is created once per view.
 */
using AuroraControls;
using VelraTra.UserInterface.ComponentControllers;
using VelraTra.Utilities;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Legacy;
using Componentizer;
using CommunityToolkit.Maui.Markup;
using VelraTra.Resources.Translations;
using VelraTra.Core.Models;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using Microsoft.Maui.Controls.Shapes;

namespace VelraTra.UserInterface.Pages;

public class CheckoutSuccessView : ContentView, IComponentNavigationAware
{
	/// <summary>
	/// Countdown lengths in milliseconds: 10 seconds for V3 stations, 20 seconds otherwise.
	/// </summary>
	private const int V3LockCountdown = 10000;
	private const int NonV3LockCountdown = 20000;
	private readonly CheckoutSuccessViewModel _checkoutSuccessViewModel;
	private readonly MapViewModel _mapViewModel = null;
	private Label _countdownLabel = new Label
	{
		HorizontalOptions = LayoutOptions.Center,
		Margin = new Thickness(0, 5),
		FontSize = 16,
	};
	private DateTime _startTime;
	private decimal _secondsRemaining;
	private CancellationTokenSource _cancellationTokenSource = new();

	public CheckoutSuccessView(CheckoutSuccessViewModel checkoutSuccessViewModel, MapViewModel mapViewModel)
	{
		BindingContext = _checkoutSuccessViewModel = checkoutSuccessViewModel;
		_mapViewModel = mapViewModel;
		// The countdown runs from when the view is built, not from navigation.
		_startTime = DateTime.Now;

		Content = new Grid
		{
			RowDefinitions = Rows.Define(Auto, Auto, Auto, Star, Auto, Auto, Auto),
			Children =
			{
				new Label
				{
					Text = AppResources.SuccessLabel,
					HorizontalOptions = LayoutOptions.Center,
					FontFamily = "OpenSansBold",
					FontSize = 18,
				}.Row(0),
				new Label
				{
					HorizontalOptions = LayoutOptions.Center,
					FontFamily = "OpenSansBold",
					FontSize = 18,
					Margin = new Thickness(0, 5),
				}
				.Row(1)
				.Bind(Label.TextProperty, nameof(_checkoutSuccessViewModel.DockNumber), stringFormat: AppResources.DockNumberUnlocked),
				new Line
				{
					HorizontalOptions = LayoutOptions.Center,
					Stroke = Colors.LightGray,
					X2 = 300,
				}.Row(2),
				_countdownLabel.Row(3),
				new Button
				{
					Text = AppResources.Done,
					Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
				}
				.Row(4)
				.Invoke(button => button.Clicked += (s, e) =>
				{
					// Cancelling first stops the countdown loop, so it cannot close the drawer a
					// second time.
					_cancellationTokenSource.Cancel();
					_mapViewModel.CloseDrawerFromViewModel(null, null);
				}),
				new Button
				{
					Text = AppResources.UnlockAdditionalBikes,
					Style = (Style)App.ResourceDictionary["Styles"]["ButtonWhite"],
					Margin = new Thickness(0, 12, 0, 8),
				}
				.Row(5)
				.Bind(Button.CommandProperty, nameof(_checkoutSuccessViewModel.NavigateCommand))
				.Bind(IsVisibleProperty, nameof(_checkoutSuccessViewModel.AdditionalBikeUnlockAvailable)),
				new Label
				{
					HorizontalOptions = LayoutOptions.Center,
					FontSize = 16,
					Text = AppResources.CheckoutDetailsReturnLabel,
				}.Row(6),
			}
		};
	}


	public Task NavigatedFromAsync()
	{
		_cancellationTokenSource.Cancel();
		return Task.CompletedTask;
	}

	public Task NavigatedToAsync()
	{
		MainThread.BeginInvokeOnMainThread(() => _mapViewModel.UpdateSystemStatus(false));
		Task.Run(async () =>
		{
			_secondsRemaining = 0;
			while (!_cancellationTokenSource.IsCancellationRequested)
			{
				var timeDifference = DateTime.Now - _startTime;

				// A null view model falls back to the 20-second countdown.
				var lockCountdown = (_checkoutSuccessViewModel?.IsV3Station ?? false) ? V3LockCountdown : NonV3LockCountdown;
				
				// Integer division truncates: a V3 station 2,350 ms in gives (10000 - 2350) / 1000
				// = 7, and the loop ends once fewer than 1,000 ms remain.
				_secondsRemaining = ((int)(lockCountdown - timeDifference.TotalMilliseconds)) / 1000;
				if (_secondsRemaining <= 0)
				{
					_cancellationTokenSource.Cancel();
					MainThread.BeginInvokeOnMainThread(() => _mapViewModel.CloseDrawerFromViewModel(null, null));
					break;
				}

				// The loop runs off the UI thread, so label writes go through the main thread.
				MainThread.BeginInvokeOnMainThread(() => _countdownLabel.Text = string.Format(AppResources.SecondsRemaining, _secondsRemaining));

				// Polling every 500 ms keeps the displayed whole seconds within half a second of
				// the truth.
				await Task.Delay(500);
			}
		});
		return Task.CompletedTask;
	}

	public Task PoppedAsync()
	{
		_cancellationTokenSource.Cancel();
		return Task.CompletedTask;
	}

	public Task PoppedBackToAsync()
	{
		return Task.CompletedTask;
	}
}
