/*
 * Shows an update screen that plays a Lottie animation from v3_walkthrough.json above a dark
 * button panel, with Shell chrome hidden. When the animation finishes, AnimationCompleted reveals
 * a replay button, and RepeatAnimation rewinds the animation to its start. The OK button only pops
 * the modal page; unlike AppWalkthroughPage, it stores no preference.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using SkiaSharp.Extended.UI.Controls;

namespace VelraTra.UserInterface.Pages
{
    /// <summary>
    /// Displays the V3.0 update to the user
    /// </summary>
    public class V3WalkthroughPage : ContentPageBase<AppWalkthroughViewModel>
    {
        private Button _repeatButton;
        private SKLottieView _skLottieView;

        public V3WalkthroughPage(AppWalkthroughViewModel vm)
        {
            InitializePage(vm);
        }

        protected override View SetupUI()
        {
            On<iOS>().SafeAreaInsets();

            On<iOS>().SetUseSafeArea(false);
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior() { IsEnabled = false, IsVisible = false });

            var animationSource = new SKFileLottieImageSource { File = "v3_walkthrough.json" };

            // RepeatCount 0 means no repeats, so the animation plays through once and then raises
            // AnimationCompleted. ZIndex 3 keeps it above the background BoxView, which has ZIndex
            // 1.
            _skLottieView = new SKLottieView
            {
                Margin = new(0, 80, 0, 0),
                HeightRequest = 516,
                WidthRequest = 516,
                IsAnimationEnabled = true,
                ZIndex = 3,
                RepeatCount = 0,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Source = animationSource
            };

            _skLottieView.AnimationCompleted += (sender, e) =>
            {
                ShowRepeatButton();
            };

            var okButton = new Button { Text = AppResources.OkGotIt, FontSize = 18 };
            okButton.Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"];
            okButton.Clicked += async (s, e) =>
            {
                await CloseWalkthrough();
            };

            // Hidden until the first playback completes. Once shown it stays visible, because
            // nothing sets IsVisible back to false.
            _repeatButton = new Button
            {
                Text = AppResources.Replay,
                IsVisible = false,
                Margin = new Thickness(0, 10, 0, 0),
            };
            _repeatButton.Style = (Style)App.ResourceDictionary["Styles"]["ButtonTransparent"];
            _repeatButton.Clicked += (s, e) =>
            {
                RepeatAnimation();
            };


            // The -60 bottom margin lets the dark panel extend 60 units past the bottom of its
            // row.
            var stackLayout = new StackLayout
            {
                Children =
                {
                    okButton,
                    _repeatButton
                },
                Padding = new Thickness(0, 20),
                BackgroundColor = Color.FromHex("#262626"),
                Margin = new Thickness(0, 0, 0, -60)
            };

            // The rows split the height 60:20, giving the animation the top three quarters and the
            // buttons the bottom quarter. The BoxView spans both rows as a solid background behind
            // the animation.
            var grid = new Grid
            {
                BackgroundColor = Color.FromHex("#63CCEF"),
                RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(60, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(20, GridUnitType.Star) }
                    },
                Children =
                    {
                        new BoxView { Color = Color.FromHex("#63CCEF"), ZIndex = 1 }.RowSpan(2),
                        _skLottieView,
                        stackLayout.Row(1),
                    },
                Padding = new Thickness(0, 0, 0, 20),
            };

            return grid;
        }

        private async Task CloseWalkthrough()
        {
            await Shell.Current.Navigation.PopModalAsync();
        }

        private void ShowRepeatButton()
        {
            _repeatButton.IsVisible = true;
        }

        /// <summary>
        /// Setting Progress back to zero rewinds playback to the first frame.
        /// </summary>
        private void RepeatAnimation()
        {
            _skLottieView.Progress = TimeSpan.Zero;
        }
    }
}
