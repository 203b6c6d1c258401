/*
 * Shows the rider agreement text with first and last name fields for an additional rider, and
 * records when the user has scrolled to the end of the loaded agreement. SetupUI binds the
 * controls to RiderAgreementViewModel. OnAppearing and OnDisappearing attach and detach the scroll
 * handler that sets HasScrolledToBottom. The custom back button steps back through riders: it
 * lowers CurrentRiderIndex, drops the matching entry from AdditionalRiders, and passes the new
 * index and count to the previous page as Shell navigation parameters.
 */
using System.Windows.Input;
using VelraTra.Core.Models.User;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Common.Helpers;
using VelraTra.UserInterface.Common.Resource;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class RiderAgreementPage : ContentPageBase<RiderAgreementViewModel>
{
    private ScrollView _eulaScrollView;
    private IconEntry _additionalRiderFirstNameEntry;
    private IconEntry _additionalRiderLastNameEntry;

    public RiderAgreementPage(RiderAgreementViewModel viewModel)
    {
        InitializePage(viewModel);
    }

    protected override View SetupUI()
    {
        Shell.SetTabBarIsVisible(this, false);

        // The back button is overridden so that leaving the page also rolls back the rider index.
        // GoBackCommand is read once here.
        Shell.SetBackButtonBehavior(this, new BackButtonBehavior
        {
            TextOverride = AppResources.Back,
            Command = GoBackCommand
        });

        Title = "Rider Agreement";

        var description = new Label
        {
            Margin = new Thickness(-8, 0),
            HorizontalTextAlignment = TextAlignment.Center,
            Text = AppResources.RidersMustAgreeToTheTermsAndConditions
        };

        // A margin of -24 cancels the grid's 24-unit left and right padding, so the grey header
        // band runs edge to edge. The name entries below use the same offset.
        var header = new Label
        {
            Margin = new Thickness(-24, 0),
            BackgroundColor = (Color)App.ResourceDictionary["Colors"]["Gray200"],
            Padding = new Thickness(16, 9),
            VerticalTextAlignment = TextAlignment.Center
        }.Bind(Label.TextProperty, nameof(ViewModel.RiderHeaderName));

        var agreement = new Label { FontSize = 16 }
            .Bind(Label.TextProperty, getter: (RiderAgreementViewModel vm) => vm.Eula);

        var agreeButton = new Button
        {
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
            Text = AppResources.Agree
        }.BindCommand((RiderAgreementViewModel vm) => vm.AgreeCommand);

        // The indicator shares row 4 with the scroll view and, being added after it, is drawn on
        // top while EulaLoaded is false. The one-way binding inverts the flag, so the indicator
        // hides once the text has loaded.
        var eulaActivityIndicator = new ActivityIndicator
        {
            Margin = new Thickness(0, 32),
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            IsRunning = true,
            Color = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"]
        }.Bind(
            VisualElement.IsVisibleProperty,
            getter: (RiderAgreementViewModel vm) => vm.EulaLoaded,
            mode: BindingMode.OneWay,
            convert: val => !val);

        var signInFooterContent = new SignInFooterButton();

        _eulaScrollView = new ScrollView { Content = agreement };
        // The subscription is removed in OnDisappearing. SetupUI doesn't run again if the page
        // reappears, so OnAppearing attaches it again.
        _eulaScrollView.Scrolled += EulaScrollView_Scrolled;

        // Only the first-name entry carries an icon. Both entries pass their text to the view
        // model through their Text bindings.
        _additionalRiderFirstNameEntry = new IconEntry
        {
            Margin = new Thickness(-24, 0),
            IconName = "sign_in_icon.png",
            _contentType = "Name",
            Entry = new AutofillEntry
            {
                Placeholder = AppResources.FirstName,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"]
            }.Bind(Entry.TextProperty, nameof(ViewModel.AdditionalRiderFirstName))
        };

        _additionalRiderLastNameEntry = new IconEntry
        {
            Margin = new Thickness(-24, 0),
            _contentType = "Name",
            Entry = new AutofillEntry
            {
                Placeholder = AppResources.LastName,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"]
            }.Bind(Entry.TextProperty, nameof(ViewModel.AdditionalRiderLastName))
        };

        // Row 4 is the only Star row, so the agreement scroll view takes whatever height the other
        // rows and the button leave.
        var page = new Grid
        {
            Padding = new Thickness(24, 24, 24, 16),
            RowSpacing = 12,

            ColumnDefinitions = Columns.Define(
                Star),

            RowDefinitions = Rows.Define(
                Auto,
                Auto,
                Auto,
                Auto,
                Star,
                Auto),

            Children = {
                description
                    .Row(0)
                    .Column(0),

                header
                    .Row(1)
                    .Column(0),

                 _additionalRiderFirstNameEntry
                    .Row(2)
                    .Column(0),

                 _additionalRiderLastNameEntry
                    .Row(3)
                    .Column(0),

                _eulaScrollView
                    .Row(4)
                    .Column(0),

                eulaActivityIndicator
                    .Row(4)
                    .Column(0),

                agreeButton
                    .Row(5)
                    .Column(0)
            }
        };

        return page;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Removing before adding keeps exactly one subscription whether or not SetupUI's
        // subscription is still attached, so the handler never runs twice for one scroll.
        _eulaScrollView.Scrolled -= EulaScrollView_Scrolled;
        _eulaScrollView.Scrolled += EulaScrollView_Scrolled;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        _eulaScrollView.Scrolled -= EulaScrollView_Scrolled;
    }

    /// <summary>
    /// A new Command is built each time this property is read.
    /// </summary>
    private ICommand GoBackCommand
    {
        get => new Command(async () =>
        {
            if (ViewModel.CurrentRiderIndex > 0)
            {
                // Decrement the rider count and delete the additional rider name from the model.
                ViewModel.CurrentRiderIndex--;

                // For example, index 2 becomes 1 and RemoveAt(1) deletes the second item of
                // AdditionalRiders. At index 0 nothing is removed and a plain back navigation
                // runs.
                ViewModel.AdditionalRiders.RemoveAt(ViewModel.CurrentRiderIndex);

                // Reset the parameters with the updated index for back navigation
                var resetParameters = new Dictionary<string, object>
                {
                    { nameof(ViewModel.CurrentRiderIndex), ViewModel.CurrentRiderIndex },
                    { nameof(ViewModel.AdditionalRidersCount), ViewModel.AdditionalRidersCount }
                };
                
                // Go back with the updated parameters
                await Shell.Current.GoToAsync("..", true, resetParameters);
            }
            else
            {
                // if current rider index is 0, do a straightforward back navigation
                await Shell.Current.GoToAsync("..");
            }
        });
    }

    private void EulaScrollView_Scrolled(object sender, ScrolledEventArgs e)
    {
        // Only events raised by a ScrollView are handled, and the pattern match gives the typed
        // reference used below.
        if (sender is not ScrollView scrollView) return;

        // If EULA contents haven't been loaded, don't check to see if we're at the bottom
        if (!ViewModel.EulaLoaded) return;

        // Pad a little for floats
        if (Math.Abs(scrollView.ContentSize.Height - scrollView.Height - e.ScrollY) > 0.10) return;

        // ContentSize.Height - Height - ScrollY is the distance left to the bottom. Content 1000
        // high in a 400-high view at ScrollY 600 gives 0 and sets the flag, while ScrollY 599.5
        // leaves 0.5 and returns early. Nothing here sets the flag back to false.
        ViewModel.HasScrolledToBottom = true;
    }
}
