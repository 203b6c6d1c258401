/*
 * Builds a read-only trip page in code: a scrolling two-column grid whose labels bind to the view
 * model's formatted date and times and, through string paths, to its Activity's places and amount.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels.Profile.ActivityDetails;
using CommunityToolkit.Maui.Markup;
using VelraTra.UserInterface.Views;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using VelraTra.Core.Extensions;

namespace VelraTra.UserInterface.Pages.Profile.ActivityDetails;

/// <summary>
/// One trip from the activity list: its date, where and when the bike was checked out and
/// returned, and the estimated charge. The trip arrives as the "ActivityDetails" query parameter.
/// </summary>
public class TripActivityDetailsPage : ContentPageBase<TripActivityDetailsViewModel>
{
    public TripActivityDetailsPage(TripActivityDetailsViewModel viewModel)
    {
        InitializePage(viewModel);
    }

    /// <summary>
    /// Rows 0 to 7 hold the heading, date, checkout label and time, checkout place, return label
    /// and time, return place, separator, then charge and amount. Column 1 is Auto, so times and
    /// amount keep their natural width on the right; spans of 2 let the other rows cross both
    /// columns.
    /// </summary>
    protected override View SetupUI()
    {
        // Hides the Shell tab bar for this page only.
        Shell.SetTabBarIsVisible(this, false);
        Title = AppResources.Trip;

        // Fetched once here because several labels below share each style.
        var details = (Style)App.ResourceDictionary["Styles"]["ActivityLabelDetails"];
        var type = (Style)App.ResourceDictionary["Styles"]["ActivityTypeLabel"];

        // Amount reaches the label through a converter that takes a double and formats it with
        // ToFormattedUsd; the "Activity..." paths resolve against the binding context at run time,
        // so a renamed property there leaves its label empty.
        return new ScrollView
        {
            Content = new Grid
            {
                Padding = 20,
                RowSpacing = 8,
                ColumnDefinitions = Columns.Define(Star, Auto),
                RowDefinitions = Rows.Define(Auto, Auto, Auto, Auto, Auto, Auto, Auto, Auto),
                Children =
                {
                    new Label { Text = AppResources.ActivityDetailsTripSummary, Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"] }
                        .Row(0).ColumnSpan(2),
                    new Label { Style = details }.Bind(Label.TextProperty, nameof(ViewModel.TripDate)).Row(1).ColumnSpan(2),

                    new Label { Text = AppResources.ActivityDetailsCheckout, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }.Row(2),
                    new Label { Style = details }.Bind(Label.TextProperty, nameof(ViewModel.TripTime)).Row(2).Column(1),
                    new Label { Style = type }.Bind(Label.TextProperty, "Activity.CheckoutLocation").Row(3).ColumnSpan(2),

                    new Label { Text = AppResources.ActivityDetailsReturn, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }.Row(4),
                    new Label { Style = details }.Bind(Label.TextProperty, nameof(ViewModel.ReturnTime)).Row(4).Column(1),
                    new Label { Style = type }.Bind(Label.TextProperty, "Activity.CheckinLocation").Row(5).ColumnSpan(2),

                    new LineSeparator().Row(6).ColumnSpan(2),

                    new Label { Text = AppResources.ActivityDetailsEstimatedCharge, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }.Row(7),
                    new Label { Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }
                        .Bind(Label.TextProperty, "Activity.Amount", convert: (double amount) => amount.ToFormattedUsd()).Row(7).Column(1),
                }
            }
        };
    }
}
