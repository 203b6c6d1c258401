/*
 * Builds a five-slide onboarding carousel that is shown full-screen, with the Shell tab bar, nav
 * bar and back button hidden. SetupUI runs from the constructor through InitializePage. It creates
 * the slides, the carousel with its linked indicator dots, and two buttons.
 * CarouselView_CurrentItemChanged then shows the OkGotIt button only while the final slide is
 * current. Both buttons end in SetWalkthroughValueAndPop, which writes a preference and pops the
 * page off the modal stack.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages
{
    /// <summary>
    /// Displays a walkthrough for how to use the app.
    /// </summary>
    public class AppWalkthroughPage : ContentPageBase<AppWalkthroughViewModel>
    {
        /// <summary>
        /// Kept in a field so that CarouselView_CurrentItemChanged can read its ItemsSource to find
        /// the last slide.
        /// </summary>
        private CarouselView _carousel;
        /// <summary>
        /// Visible only while the last slide is current; CarouselView_CurrentItemChanged switches
        /// it on and off.
        /// </summary>
        private Button _lastViewButton;

        public AppWalkthroughPage(AppWalkthroughViewModel vm)
        {
            InitializePage(vm);
        }

        protected override View SetupUI()
        {
            // The insets are captured into safeArea before safe-area handling is switched off.
            // Each slide's grid later uses safeArea.Top as a negative top margin.
            var safeArea = On<iOS>().SafeAreaInsets();

            On<iOS>().SetUseSafeArea(false);
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior() { IsEnabled = false, IsVisible = false });

            // The list order is the carousel order, and the last entry decides when the OkGotIt
            // button appears. CenterImage picks each image's horizontal placement through the
            // converter in the item template.
            var items = new List<AppWalkthroughView>()
            {
                new()
                {
                    Image = "sign_up.png",
                    CenterImage = false,
                    Title = AppResources.SignUpWalkthroughTitle,
                    Description = AppResources.SignUpWalkthroughCopy
                },
                new()
                {
                    Image = "explore_map.png",
                    CenterImage = true,
                    Title = AppResources.ExploreMapWalkthroughTitle,
                    Description = AppResources.ExploreMapWalkthroughCopy
                },
                new()
                {
                    Image = "unlock_bikes.png",
                    CenterImage = false,
                    Title = AppResources.UnlockBikesWalkthroughTitle,
                    Description = AppResources.UnlockBikesWalkthroughCopy
                },
                new()
                {
                    Image = "enjoy_the_ride.png",
                    CenterImage = true,
                    Title = AppResources.EnjoyTheRideWalkthroughTitle,
                    Description = AppResources.EnjoyTheRideWalkthroughCopy
                },
                new()
                {
                    Image = "return_to_dock.png",
                    CenterImage = false,
                    Title = AppResources.ReturnToDockWalkthroughTitle,
                    Description = AppResources.ReturnToDockWalkthroughCopy
                }
            };

            // Assigned to the carousel's IndicatorView property so the dots follow the current
            // slide; it sits in its own row of the outer grid.
            var indicatorView = new IndicatorView { HorizontalOptions = LayoutOptions.CenterAndExpand };

            _carousel = new CarouselView
            {
                Loop = false,
                IsBounceEnabled = false,
                BackgroundColor = Color.FromHex("#63CCEF"),                        
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                ItemsSource = items,
                IndicatorView = indicatorView,
                ItemTemplate = new DataTemplate(() =>
                {
                    // The converter maps CenterImage to placement: true gives Center and false
                    // gives End. For example, the explore_map slide is centred, while the sign_up
                    // slide sits at the end edge.
                    var image = new Image
                    {
                        Margin = new Thickness(0, 80, -1, -1),
                        VerticalOptions = LayoutOptions.End
                    }.Bind(Image.HorizontalOptionsProperty,
                               "CenterImage",
                               converter: new FuncConverter<bool, LayoutOptions>(x => x ? LayoutOptions.Center : LayoutOptions.End)
                    );
                    image.SetBinding(Image.SourceProperty, "Image");
                    var label = new Label { TextColor = Colors.White, FontSize = 24, VerticalOptions = LayoutOptions.End };
                    label.SetBinding(Label.TextProperty, "Title");
                    var descriptionLabel = new Label { TextColor = Colors.White, VerticalOptions = LayoutOptions.End };
                    descriptionLabel.SetBinding(Label.TextProperty, "Description");

                    // The rows split the slide height 70:30, so the image fills the top row and
                    // the dark title and description panel fills the bottom row.
                    var grid = new Grid
                    {
                        Margin = new Thickness(0, -safeArea.Top, 0, 0),
                        RowDefinitions =
                        {
                            new RowDefinition { Height = new GridLength(70, GridUnitType.Star) },
                            new RowDefinition { Height = new GridLength(30, GridUnitType.Star) }
                        },
                        Children =
                        {
                            image,
                            new VerticalStackLayout
                            {
                                Padding = 10,
                                Children =
                                {
                                    label,
                                    descriptionLabel
                                },
                                Spacing = 3,
                                BackgroundColor = Color.FromHex("#262626")
                            }.Row(1)
                        }

                    };



                    return grid;
                })
            };

            // The -60 top margin on this wrapper shifts the whole carousel up by 60 units inside
            // the outer grid's first row.
            var imageContainer = new ContentView { Margin = new Thickness(0, -60, 0, 0)};
            imageContainer.Content = _carousel;

            var skipButton = new Button { Text = AppResources.Skip, FontSize = 18 };
            skipButton.Style = (Style)App.ResourceDictionary["Styles"]["ButtonTransparent"];
            skipButton.Clicked += async (s, e) =>
            {
                SetWalkthroughValueAndPop();
            };

            // Shares row 2 with the skip button and is added after it, so when visible it is drawn
            // over the skip button.
            _lastViewButton = new Button
            {
                Text = AppResources.OkGotIt,
                IsVisible = false,
                Margin = new Thickness(0, 10, 0, 0),
            };
            _lastViewButton.Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"];
            _lastViewButton.Clicked += async (s, e) =>
            {
                SetWalkthroughValueAndPop();
            };

            _carousel.CurrentItemChanged += CarouselView_CurrentItemChanged;

            return new Grid
            {
                RowDefinitions = Rows.Define(Star, Auto, Auto),
                Padding = new Thickness(0, 0, 0, 20),
                BackgroundColor = Color.FromHex("#262626"),
                Children =
                {
                    imageContainer,
                    indicatorView.Row(1),
                    skipButton.Row(2),
                    _lastViewButton.Row(2),
                }
            };
        }

        /// <summary>
        /// Stores true under the preference key "false", then pops this page from the current
        /// Shell's modal stack. Both buttons on the page call it.
        /// </summary>
        private async void SetWalkthroughValueAndPop()
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("false", true);
            await Shell.Current.Navigation.PopModalAsync();
        }

        /// <summary>
        /// Compares the new current item by reference with the last element of ItemsSource. Because
        /// every slide is a distinct object, only the fifth slide makes the button visible, and
        /// swiping back hides it again. A null ItemsSource gives a null lastItem.
        /// </summary>
        private void CarouselView_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            var lastItem = _carousel.ItemsSource?.Cast<object>().LastOrDefault();
            bool isLastItem = e.CurrentItem == lastItem;
            _lastViewButton.IsVisible = isLastItem;
        }
    }
}
