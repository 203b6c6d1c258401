/*
 * Builds, in code, a scrollable list of the view model's activities with a white cover and spinner
 * shown while IsLoading is true, and a centered message when the list is empty. OnAppearing asks
 * the view model to build its data, and when scrolling nears the end of the list the view model
 * fetches the next page into the same Activities collection. Each row is a grid bound to one
 * Activity. Rows whose ActivityType is "Trip" show a chevron instead of an amount. Tapping such a
 * row navigates to TripActivityDetailsPage with that activity, and taps on other rows do nothing.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels.Profile;
using VelraTra.Core.Models.User;
using CommunityToolkit.Maui.Markup;
using VelraTra.UserInterface.Views;
using Microsoft.Maui.Controls.Shapes;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using VelraTra.Core.Extensions;
using VelraTra.UserInterface.Pages.Profile.ActivityDetails;

namespace VelraTra.UserInterface.Pages;

public class AccountActivityPage : ContentPageBase<AccountActivityViewModel>
{
    public AccountActivityPage(AccountActivityViewModel viewModel)
    {
        InitializePage(viewModel);
    }
    protected override View SetupUI()
    {
        // Hides the shell's tab bar while this page is shown.
        Shell.SetTabBarIsVisible(this, false);

        Title = "Activity";

        // The spinner, the white BoxView and the list all share the single cell of the root grid
        // returned below. ZIndex 2 keeps the spinner above the box (1), and the box above the list
        // (default 0), so the list is covered while loading.
        var activityIndicator = new ActivityIndicator
        {
            Color = Colors.Black,
            ZIndex = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center

        }.Bind(ActivityIndicator.IsRunningProperty, nameof(ViewModel.IsLoading), BindingMode.Default, source: ViewModel)
        .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.IsLoading), source: ViewModel);

        var boxView = new BoxView
        {
            Color = Colors.White,
            ZIndex = 1
        }.Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.IsLoading), source: ViewModel);

        var emptyViewStack = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };

        emptyViewStack.Add(new Label
        {
            Margin = new Thickness(10, 25, 10, 10),
            FontFamily = "OpenSansBold",
            Text = AppResources.NoActivitiesHeader,
            HorizontalOptions = LayoutOptions.Center

        });
        emptyViewStack.Add(new Label
        {
            Text = AppResources.NoActivitiesDescription1,
            HorizontalOptions = LayoutOptions.Center
        });
        emptyViewStack.Add(new Label
        {
            Text = AppResources.NoActivitiesDescription2,
            HorizontalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.Center
        });

        // ItemsSource is assigned once, not bound. New pages must therefore be added to this same
        // Activities collection to appear. Replacing the property on the view model would not
        // reach the list.
        var collectionView = new CollectionView
        {
            RemainingItemsThreshold = 15,
            EmptyView = new ContentView
            {
                Content = emptyViewStack
            },
            ItemsSource = ViewModel.Activities,
            ItemTemplate = new DataTemplate(() =>
            {
                // Rows: title (Auto), activity type (Star), date (Auto), then a 20-unit separator
                // row. Columns: 20-unit icon, Star text, then Auto for amount or chevron.
                var grid = new Grid
                {
                    Margin = 10,
                    RowDefinitions = Rows.Define(Auto, Star, Auto, 20),
                    ColumnDefinitions = Columns.Define(20, Star, Auto),
                    ColumnSpacing = 10,
                    RowSpacing = 0,
                    Padding = new Thickness(15, 5, 0, 0)
                };

                var titleLbl = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"]
                };

                titleLbl.SetBinding(Label.TextProperty, "Title");
                // Grid.Add takes column, then row, so the title goes to column 1, row 0.
                grid.Add(titleLbl, 1);

                var iconImg = new Image
                {
                    WidthRequest = 32,
                    HeightRequest = 32
                };

                iconImg.SetBinding(Image.SourceProperty, "ImageUrl");
                // The icon spans the first three rows of column 0, beside the title, type and
                // date.
                iconImg.RowSpan(3);

                grid.Add(iconImg, 0);


                var activityTypeLbl = new Label
                {
                    Margin = new Thickness(0, -8, 0, 0),
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    Style = (Style)App.ResourceDictionary["Styles"]["ActivityTypeLabel"]
                };

                activityTypeLbl.SetBinding(Label.TextProperty, "ActivityType");
                grid.Add(activityTypeLbl, 1, 1);


                var dateLbl = new Label
                {
                    Padding = new Thickness(0, 5, 5, 0),
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    Style = (Style)App.ResourceDictionary["Styles"]["ActivityLabelDetails"]
                };

                dateLbl.SetBinding(Label.TextProperty, "Date");
                grid.Add(dateLbl, 1, 2);

                var stack = new HorizontalStackLayout
                {
                    HorizontalOptions = LayoutOptions.Center
                };

                var amountLbl = new Label
                {
                    Padding = new Thickness(0, 0, 15, 0),
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"]
                };

                // Amount is a double formatted through ToFormattedUsd. The binding path must match
                // Activity.Amount, or nothing is shown.
                amountLbl.Bind(Label.TextProperty, nameof(Activity.Amount), convert: (double val) => val.ToFormattedUsd());
                // Path "." binds to the whole Activity, so the converter can read its type. The
                // amount is hidden for a null context and for trips.
                amountLbl.Bind(IsVisibleProperty, ".", convert: (Activity activity) =>
                {
                    if (activity is null)
                        return false;

                    if (activity.ActivityType == "Trip")
                        return false;

                    return true;
                });

                var arrowRightIcon = new Image
                {
                    Source = "chevron_right.png",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, -50, 0),
                }.Bind(IsVisibleProperty, ".", convert: (Activity activity) =>
                {
                    if (activity is null)
                        return false;

                    if (activity.ActivityType != "Trip")
                        return false;

                    return true;
                });

                stack.Add(amountLbl);
                stack.Add(arrowRightIcon);
                // The amount/chevron stack sits in column 2, row 0, level with the title.
                grid.Add(stack, 2, 0);

                var durationLbl = new Label
                {
                    Padding = new Thickness(0, 5, 15, 0),
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.End,
                    Style = (Style)App.ResourceDictionary["Styles"]["ActivityLabelDetails"]
                };

                durationLbl.SetBinding(Label.TextProperty, "Duration");
                grid.Add(durationLbl, 2, 2);

                var lineSeparatorView = new LineSeparator
                {
                    WidthRequest = 1000
                };

                lineSeparatorView.ColumnSpan(3);
                // The separator spans all three columns in the fixed 20-unit bottom row.
                grid.Add(lineSeparatorView, 0, 3);

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The recognizer is on the row grid, so the sender in OnActivityTapped is that
                // grid and its BindingContext is the row's Activity.
                tapGestureRecognizer.Tapped += async (s, e) => await OnActivityTapped(s, e);
                grid.GestureRecognizers.Add(tapGestureRecognizer);
                return grid;
            })
        };

        collectionView.RemainingItemsThresholdReached += OnCollectionViewRemainingItemsThresholdReached;

        return new Grid
        {
            boxView,
            activityIndicator,
            collectionView
        };
    }

    protected override void OnAppearing()
    {
        // This runs on every appearance, not only the first, so BuildViewModel is called again
        // whenever the page comes back into view.
        ViewModel.BuildViewModel();
    }

    void OnCollectionViewRemainingItemsThresholdReached(Object sender, EventArgs e)
    {
        ViewModel.FetchNextPage();
    }

    async Task OnActivityTapped(Object obj, TappedEventArgs args)
    {
        // Starts from a new Activity rather than null, so the type check below never dereferences
        // null when the sender is not a Grid bound to an Activity.
        Activity activityDetails = new();

        if (obj is Grid gridView)
        {
            if (gridView.BindingContext is Activity activity)
                activityDetails = activity;
        }

        // Only trips have a details page. This matches the rows that show a chevron.
        if (activityDetails.ActivityType != "Trip")
            return;

        // Shell hands this dictionary to the destination as navigation parameters, keyed
        // "ActivityDetails".
        var Parameters = new Dictionary<string, object>
        {
            { "ActivityDetails", activityDetails}
        };

        // Navigates, animated, to the route named after TripActivityDetailsPage.
        await Shell.Current.GoToAsync(nameof(TripActivityDetailsPage), true, Parameters);
    }
}
