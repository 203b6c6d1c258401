/*
 * Builds, in C# markup, the page that shows the account holder's primary pass, its auto-renew
 * switch, a renew link, a list of further memberships and a list of additional passes with an add
 * link. SetupUI creates the whole view tree, binding each control to properties of
 * ManagePassesViewModel, and returns it inside a ScrollView. OnAppearing asks the view model to
 * reload the user each time the page shows. OnToggled sends auto-renew changes to the view model
 * and turns the setting off if the update reports failure. The nested converter hides the
 * separator under the last item of the primary list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunityToolkit.Maui.Markup;
using VelraTra.ViewModels;
using VelraTra.UserInterface.Views;
using VelraTra.Models.Membership;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using VelraTra.Resources.Translations;

namespace VelraTra.UserInterface.Pages;

public class ManagePassesPage : ContentPageBase <ManagePassesViewModel>
{
    /// <summary>
    /// Created in SetupUI; items come from ValidPrimarySubscriptions, not from a separate future
    /// list.
    /// </summary>
    CollectionView _futureMembershipsCollectionView;
    /// <summary>
    /// Reassigned each time the item template builds an item, so it refers only to the separator of
    /// the most recently built item.
    /// </summary>
    LineSeparator _futureMembershipLineSeparator;
    /// <summary>
    /// Kept as a field so OnToggled can detach and reattach its own handler on this switch.
    /// </summary>
    Switch _autoRenewSwitch;

    public ManagePassesPage(ManagePassesViewModel viewModel) 
    {
        InitializePage(viewModel);
        BindingContext = viewModel;
    }

    protected override View SetupUI ()
    {
        Title = AppResources.ManagePasses;
        Shell.SetTabBarIsVisible(this, false);

        // Column 0 (85 units) holds the section titles; the content grids start in column 1.
        // Grid.Add takes column before row, and content goes in rows 1 to 3.
        var grid = new Grid
        {
            RowDefinitions = Rows.Define(Auto, Auto, Auto, Auto),
            ColumnDefinitions = Columns.Define(85, Star),
            Margin = new Thickness(12, 0),
            ColumnSpacing = 12,
            RowSpacing = 6
        };
    
        var accountHolderPassLineSeparator = new LineSeparator { Margin = new Thickness(-10, 10) };

        var accountHolderPassLabel = new Label { Text = AppResources.AccountHolderPass, TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelGray"], TextTransform = TextTransform.Uppercase, FontSize = 14, Margin = new Thickness(0, 10, 0, 0) };

        // One Auto row for each of the seven elements added to this grid, in order.
        var accountHolderPassGrid = new Grid
        {
            RowDefinitions = Rows.Define(Auto, Auto, Auto, Auto, Auto, Auto, Auto),
            ColumnDefinitions = Columns.Define(Auto),
            Margin = new Thickness(12, 10, 0, 0),
            RowSpacing = 8
        };

        // The dotted path resolves PlanName on PrimarySubscription through the page's
        // BindingContext.
        var planNameLabel = new Label { FontAttributes = FontAttributes.Bold, FontSize = 16, FontFamily = "OpenSansBold" }
            .Bind(Label.TextProperty, nameof(ViewModel.PrimarySubscription) + "." + nameof(Subscription.PlanName));
        
        var primaryPassExpirationLabel = new Label { VerticalOptions = LayoutOptions.Start, FontFamily = "OpenSans", FontSize = 16 }
            .Bind(Label.TextProperty, nameof(ViewModel.PrimarySubscription) + "." + nameof(Subscription.FormattedExpiration));

        // IsToggled binds two-way by default, so flipping the switch writes AutoRenewToggled
        // before the Toggled handler runs.
        _autoRenewSwitch = new Switch { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.End }
            .Bind(Switch.IsToggledProperty, nameof(ViewModel.AutoRenewToggled));
        _autoRenewSwitch.Toggled += OnToggled;

        // The convert lambda ignores its argument and reads ViewModel.AutoRenewToggled directly;
        // because it reruns when that property changes, true shows On and false shows Off.
        var autoRenewFormattedText = new Span { FontAttributes = FontAttributes.Bold, TextTransform = TextTransform.Uppercase }
            .Bind(Span.TextProperty, nameof(ViewModel.AutoRenewToggled), convert: (bool a) => ViewModel.AutoRenewToggled ? AppResources.On : AppResources.Off);

        var autoRenewText = new FormattedString();
        autoRenewText.Spans.Add(new Span { Text = AppResources.AutoRenewSwitch });
        autoRenewText.Spans.Add(autoRenewFormattedText);
        var autoRenewSwitchLabel = new Label { HorizontalOptions = LayoutOptions.Start, FormattedText = autoRenewText, FontSize = 16, Margin = new Thickness(0, 10, 0, 0) };

        var autoRenewStack = new HorizontalStackLayout { Spacing = 15 };
        autoRenewStack.Add(autoRenewSwitchLabel);
        autoRenewStack.Add(_autoRenewSwitch);

        var renewPassLabel = new Label { Text = AppResources.RenewPass, TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"], TextTransform = TextTransform.Uppercase, VerticalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold, FontSize = 18, FontFamily = "OpenSansBold", Margin = new Thickness(0, 10, 0, 0) };
        var renewPassTitleGesture = new TapGestureRecognizer();
        // The target route is chosen once, when the UI is built; the tap handler uses this
        // captured value even if InAppPurchasesSupported changes later.
        var passPageUrl = ViewModel.InAppPurchasesSupported ? "PassOptionsPage" : "InAppPurchasesNotSupportedPage";

        renewPassTitleGesture.Tapped += async (s, e) =>
                await Shell.Current.GoToAsync(passPageUrl);

        renewPassLabel.GestureRecognizers.Add(renewPassTitleGesture);

        // This separator and the label below appear only while HasFutureMemberships is true.
        var futureMembershipSeparator = new LineSeparator { Margin = new Thickness(0, 10) }
            .Bind(LineSeparator.IsVisibleProperty, nameof(ViewModel.HasFutureMemberships));

        var futureMembershipsLabel = new Label { Text = AppResources.FutureMemberships, VerticalOptions = LayoutOptions.Start, FontSize = 16, LineBreakMode = LineBreakMode.WordWrap }
            .Bind(Label.IsVisibleProperty, nameof(ViewModel.HasFutureMemberships));

        _futureMembershipsCollectionView = new CollectionView
        {
            RemainingItemsThreshold = 0,
            ItemTemplate = new DataTemplate(() =>
            {
                var stackLayout = new VerticalStackLayout { Spacing = 3 };
                var planNameLabel = new Label { FontFamily = "OpenSansBold", FontSize = 16, FontAttributes = FontAttributes.Bold }
                    .Bind(Label.TextProperty, nameof(Subscription.PlanName), BindingMode.OneWay, stringFormat: "{0}");

                var expDateLabel = new Label { FontSize = 12 }
                .Bind(Label.TextProperty, nameof(Subscription.FormattedExpiration), BindingMode.OneWay, stringFormat: "{0}");


                // The converter gets the ValidPrimarySubscriptions list held when the template
                // runs, and the "." path passes the item itself. With three items, the separators
                // under items 0 and 1 show and the one under item 2 is hidden.
                _futureMembershipLineSeparator = new LineSeparator {
                        Margin = new Thickness(0, 10),
                        HorizontalOptions = LayoutOptions.Start,
                        WidthRequest = 300
                    }
                    .Bind(LineSeparator.IsVisibleProperty, ".", converter: new LineSeparatorVisibilityConverter(
                        ViewModel.ValidPrimarySubscriptions), converterParameter: ".");
                
                stackLayout.Add(planNameLabel);
                stackLayout.Add(expDateLabel);
                stackLayout.Add(_futureMembershipLineSeparator);

                return stackLayout;
            }),
            SelectionMode = SelectionMode.None,
        }.Bind(ItemsView.ItemsSourceProperty, static (ManagePassesViewModel vm) => vm.ValidPrimarySubscriptions);

        _futureMembershipsCollectionView.ColumnSpan(2);

        accountHolderPassGrid.Add(planNameLabel, 0, 0);
        accountHolderPassGrid.Add(primaryPassExpirationLabel, 0, 1);
        accountHolderPassGrid.Add(autoRenewStack, 0, 2);
        accountHolderPassGrid.Add(renewPassLabel, 0, 3);
        accountHolderPassGrid.Add(futureMembershipSeparator, 0, 4);
        accountHolderPassGrid.Add(futureMembershipsLabel, 0, 5);
        accountHolderPassGrid.Add(_futureMembershipsCollectionView, 0, 6);

        // Title goes in column 0, row 1; the pass grid starts at column 1 and spans two columns.
        grid.Add(accountHolderPassLabel, 0, 1);
        grid.Add(accountHolderPassGrid, 1, 1);
        grid.SetColumnSpan(accountHolderPassGrid, 2);

        var addonPassesTitle = new Label { Text = AppResources.AvailableAdditionalPasses, TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelGray"], TextTransform = TextTransform.Uppercase, FontSize = 14 };

        var addonPassesGrid = new Grid
        {
            RowDefinitions = Rows.Define(Auto, Auto),
            ColumnDefinitions = Columns.Define(Auto),
            Margin = new Thickness(12, 0, 0, 0),
            RowSpacing = 8
        };

        // Lists ValidAdditionalSubscriptions; unlike the primary list, every item here ends with a
        // separator, including the last.
        var addonPassesCollectionView = new CollectionView
        {
            ItemTemplate = new DataTemplate(() =>
            {
                var stackLayout = new VerticalStackLayout { Spacing = 3 };
                var planNameLabel = new Label { FontFamily = "OpenSansBold", FontSize = 16, FontAttributes = FontAttributes.Bold }
                    .Bind(Label.TextProperty, nameof(Subscription.PlanName), BindingMode.OneWay, stringFormat: "{0}");

                var expDateLabel = new Label { FontSize = 12 }
                    .Bind(Label.TextProperty, nameof(Subscription.FormattedExpiration), BindingMode.OneWay, stringFormat: "{0}");

                var lineSeparator = new LineSeparator { Margin = new Thickness(0, 10), HorizontalOptions = LayoutOptions.Start, WidthRequest = 300 };

                stackLayout.Children.Add(planNameLabel);
                stackLayout.Children.Add(expDateLabel);
                stackLayout.Children.Add(lineSeparator);

                return stackLayout;
            }),
            SelectionMode = SelectionMode.None,
        }.Bind(ItemsView.ItemsSourceProperty, static (ManagePassesViewModel vm) => vm.ValidAdditionalSubscriptions);

        var addPassLabel = new Label { Text = AppResources.AddAPass, TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"], TextTransform = TextTransform.Uppercase, FontAttributes = FontAttributes.Bold, FontSize = 18, FontFamily = "OpenSansBold", Margin = new Thickness(0, 10, 0, 0) };
        var addCasualPassTitleGesture = new TapGestureRecognizer();
        // Chosen once at build time, with the same rule as the renew link.
        var casualPassPageUrl = ViewModel.InAppPurchasesSupported ? "PassOptionsPage" : "InAppPurchasesNotSupportedPage";

        // Navigates with animation and passes IsCasualPassesOnly = true as a query parameter to
        // the target page.
        addCasualPassTitleGesture.Tapped += async (s, e) =>
            await Shell.Current.GoToAsync(casualPassPageUrl, true, new Dictionary<string, object> { {"IsCasualPassesOnly", true } });

        addPassLabel.GestureRecognizers.Add(addCasualPassTitleGesture);

        addonPassesGrid.Add(addonPassesCollectionView, 0, 0);
        addonPassesGrid.Add(addPassLabel, 0, 1);

        grid.Add(accountHolderPassLineSeparator, 0, 2);
        grid.SetColumnSpan(accountHolderPassLineSeparator, 2);

        grid.Add(addonPassesTitle, 0, 3);
        grid.Add(addonPassesGrid, 1, 3);
        grid.SetColumnSpan(addonPassesGrid, 2);

        // Wrapped so the sections can scroll when they are taller than the screen.
        return new ScrollView { Content = grid };
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, including a return from a pass page reached through the links
        // above.
        ViewModel.GetUser();
    }

    /// <summary>
    /// Detaching first stops the revert below, which flips the bound switch, from raising Toggled
    /// again and sending a second update. Toggles made while the update is awaited are not handled.
    /// On failure the setting is set to off whatever e.Value was, and the handler is reattached at
    /// the end.
    /// </summary>
    async void OnToggled(object sender, ToggledEventArgs e)
    {
        _autoRenewSwitch.Toggled -= OnToggled;
        if (!await ViewModel.UpdateAutoRenewSettings(e.Value))
        {
            ViewModel.AutoRenewToggled = false;
        }
        _autoRenewSwitch.Toggled += OnToggled;
    }

    /// <summary>
    /// Decides whether an item's separator shows: visible for every item except the last in the
    /// list it was given.
    /// </summary>
    public class LineSeparatorVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The list reference supplied at construction; later changes to that same list object are
        /// seen by the next conversion.
        /// </summary>
        readonly IList<Subscription> _items;
        public LineSeparatorVisibilityConverter(IList<Subscription> items) => _items = items;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // IndexOf gives -1 for an item not in the list, so with Count 3 such an item gets -1 <
            // 2, which is visible. A single item found at index 0 gives 0 < 0, which is hidden.
            if (value is Subscription subscription && _items is not null)
                return _items.IndexOf(subscription) < _items.Count - 1;

            // Reached when the value is not a Subscription or the list is null, so the separator
            // is hidden.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is only used one way, from item to visibility, so ConvertBack is never
            // meant to be called.
            throw new NotImplementedException();
        }
    }
}
