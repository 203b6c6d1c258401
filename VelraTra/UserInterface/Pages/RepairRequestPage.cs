/*
 * Builds a repair-request form in a seven-row grid inside a scroll view: a bike-number entry with
 * an info image, a two-column checkbox list of repair options, a notes editor and a submit button.
 * A white overlay and a spinner cover every row while the view model's IsLoading is true.
 * Path-only bindings resolve against the inherited binding context, while the loading elements
 * name ViewModel as their source. Options load each time the page appears, and the submit button
 * asks the view model to submit, showing a snackbar only when that succeeds.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class RepairRequestPage : ContentPageBase<RepairRequestPageViewModel>
{
    public RepairRequestPage(RepairRequestPageViewModel viewModel) 
    {
        InitializePage(viewModel);
    }

    protected override View SetupUI()
    {
        // The six Auto rows size to their content and the final Star row takes the leftover
        // height, so the submit button placed there can sit at the bottom through VerticalOptions
        // End.
        Grid mainLayout = new Grid
        {
            RowDefinitions = Rows.Define(
                Auto, Auto, Auto, Auto, Auto, Auto, Star
                ),
            RowSpacing = 5,
            Margin = 15,
            HorizontalOptions = LayoutOptions.Center,
        };

        Label bikeNumberLabel = new Label
        {
            TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelGray"],
            Text = AppResources.BikeNumberRequired,
        }.ColumnSpan(2);

        Entry bikeNumberEntry = new Entry
        {
            Placeholder = AppResources.BikeNumber,
            HorizontalOptions = LayoutOptions.Start,
            Keyboard = Keyboard.Numeric,
            MaxLength = 10,
            WidthRequest = 300
        };

        // Entry.Text binds two-way by default, so typed digits flow back to the view model's
        // BikeNumber. Keyboard.Numeric only picks the on-screen keyboard, and MaxLength limits
        // input to 10 characters.
        bikeNumberEntry.SetBinding(Entry.TextProperty, "BikeNumber");

        Frame bikeNumberFrame = new Frame
        {
            BorderColor = Colors.Black,
            CornerRadius = 10,
            Content = bikeNumberEntry,
            Padding = new Thickness(5, 2),
            Margin = new Thickness(0),
            WidthRequest = 300
        };

        TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer
        {
        };

        // Tapping the info image opens an explanatory alert with a single OK button and changes no
        // state.
        gestureRecognizer.Tapped += async (s, e) =>
        {
            await Shell.Current.DisplayAlert(AppResources.FindBikeNumberTitle, AppResources.FindBikeNumberMessage, AppResources.Ok);
            return;
        };

        Image infoButtonImageView = new Image
        {
            Source = "icon_bikenumber.png",
            HorizontalOptions = LayoutOptions.End,
        };
        infoButtonImageView.GestureRecognizers.Add(gestureRecognizer);

        StackLayout bikeNumberStackLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 10
        };
        bikeNumberStackLayout.Add(bikeNumberFrame);
        bikeNumberStackLayout.Add(infoButtonImageView);

        Label repairRequestOptionsLabel = new Label
        {
            TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelGray"],
            Text = AppResources.IdentifyTheIssue,
        }.ColumnSpan(2);

        // GridItemsLayout(2, Vertical) fills items left to right across two columns and wraps
        // downward, so five options take three rows with one item in the last row.
        CollectionView repairOptionsCollectionView = new CollectionView
        {
            ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical),
            ItemTemplate = new DataTemplate(() =>
            {
                StackLayout stackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5, 0),
                    Margin = new Thickness(0),
                    Spacing = 1
                };

                CheckBox checkBox = new CheckBox
                {
                    Color = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"],
                };

                // Item bindings resolve against each element of RepairOptions, so each element
                // needs IsChecked and Type properties. CheckBox.IsChecked binds two-way by
                // default, so ticking a box writes back to that item.
                checkBox.SetBinding(CheckBox.IsCheckedProperty, "IsChecked");

                Label label = new Label 
                { 
                    TextColor = Colors.Black
                };
                label.VerticalOptions = LayoutOptions.Center;

                label.SetBinding(Label.TextProperty, "Type");

                stackLayout.Children.Add(checkBox);
                stackLayout.Children.Add(label);

                return stackLayout;
            })
        };

        // The list stays empty until OnAppearing's GetRepairOptions fills RepairOptions on the
        // view model.
        repairOptionsCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "RepairOptions");
        repairOptionsCollectionView.ColumnSpan(2);

        Label repairRequestDetailsLabel = new Label
        {
            Text = "Issue Details",
            TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelGray"],
        }.ColumnSpan(2);

        Editor repairRequestDetailsEditor = new Editor
        {
            Margin = new Thickness(0),
            HeightRequest = 75,
            Placeholder = AppResources.DescribeTheRepairPlaceholder,
            MaxLength = 400
        };

        // The notes flow two-way into the view model's Notes, with MaxLength capping them at 400
        // characters.
        repairRequestDetailsEditor.SetBinding(Editor.TextProperty, "Notes");
        repairRequestDetailsEditor.ColumnSpan(2);

        Frame editorFrame = new Frame
        {
            BorderColor = Colors.Black,
            CornerRadius = 10,
            Content = repairRequestDetailsEditor,
            Padding = new Thickness(2),
        };

        Button submitButton = new Button
        {
            Text = AppResources.SubmitRequest,
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
            VerticalOptions = LayoutOptions.End,
        }.ColumnSpan(2);

        // The handler does not await, so the click returns at once while the async void submission
        // carries on.
        submitButton.Clicked += (s, e) =>
        {
            SubmitRepairRequest();
            return;
        };

        // The spinner (ZIndex 2) and the white overlay (ZIndex 1) both span all seven rows, so
        // while loading the overlay hides the form and the spinner draws on top of it.
        ActivityIndicator activityIndicator = new ActivityIndicator
        {
            Color = Colors.Black,
            ZIndex = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        }.RowSpan(7);

        // The explicit ViewModel source ties the loading state to the page's own view model, not
        // to whatever binding context is in effect.
        activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading", source: ViewModel));
        activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", source: ViewModel));

        BoxView whiteOverlay = new BoxView
        {
            Color = Colors.White,
            ZIndex = 1,
            Margin = new Thickness(-15)
        }.RowSpan(7);

        whiteOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", source: ViewModel));

        mainLayout.Add(bikeNumberLabel, 0, 0);
        mainLayout.Add(bikeNumberStackLayout, 0, 1);
        mainLayout.Add(repairRequestOptionsLabel, 0, 2);
        mainLayout.Add(repairOptionsCollectionView, 0, 3);
        mainLayout.Add(repairRequestDetailsLabel, 0, 4);
        mainLayout.Add(editorFrame, 0, 5);
        mainLayout.Add(submitButton, 0, 6);
        // These are added without a row or column, so they start at row 0, column 0, and their
        // RowSpan(7) stretches them over the whole grid.
        mainLayout.Add(activityIndicator);
        mainLayout.Add(whiteOverlay);

        // Wrapping the grid in a scroll view keeps the lower fields reachable when they don't fit
        // on screen.
        return new ScrollView
        {
            Content = mainLayout
        };
    }

    /// <summary>
    /// The options are requested again on every appearance, after the base handler has run.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await ViewModel.GetRepairOptions();
    }

    /// <summary>
    /// Confirmation appears only when the view model's SubmitRepairRequest returns true. A false
    /// result shows nothing from this page.
    /// </summary>
    private async void SubmitRepairRequest()
    {
        if(await ViewModel.SubmitRepairRequest())
        {
            var cancellationTokenSource = new CancellationTokenSource();

            var snackbarOptions = new SnackbarOptions
            {
                BackgroundColor = Colors.Black,
                TextColor = Colors.White,
                ActionButtonTextColor = Colors.White,
                CornerRadius = new CornerRadius(10),
                ActionButtonFont = Microsoft.Maui.Font.OfSize("OpenSans-Bold", 14),
            };

            string text = AppResources.RepairRequestSubmittedSnackbarMessage;
            string actionButtonText = AppResources.Ok;
            TimeSpan duration = TimeSpan.FromSeconds(3);

            // No action callback is passed, so the OK button only dismisses the snackbar, which
            // otherwise closes after three seconds.
            var snackbar = CommunityToolkit.Maui.Alerts.Snackbar.Make(text, null, actionButtonText, duration, snackbarOptions);

            await snackbar.Show(cancellationTokenSource.Token);
        }

    }
}
