/*
 * Builds a white card with a rounded, blue-outlined box that shows a membership plan's name on the
 * left and its price, formatted as US dollars, on the right. Both labels bind to the binding
 * context itself rather than to one of its properties, and convert it as a MembershipPlan. The
 * card therefore expects a MembershipPlan as its BindingContext, and with no context both labels
 * get null text.
 */
using VelraTra.Core.Extensions;
using VelraTra.Core.Models.Membership;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Views;

public class PassOptionCard : ContentView
{
    public PassOptionCard()
    {
        // The color is read once here, so it is the same value for the border stroke and the price
        // text.
        var quaraVelBlue = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"];

        BackgroundColor = Colors.White;


        // The fixed height keeps every card the same size. The name column (Star) takes the width
        // the price column (Auto) leaves after sizing to its text.
        Content = new Border
        {
            Stroke = quaraVelBlue,
            StrokeThickness = 1,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
            {
                CornerRadius = 5
            },
            HeightRequest = 106,
            Content = new Grid
            {
                Padding = 12,
                ColumnSpacing = 32,
                ColumnDefinitions = Columns.Define(
                    Star,
                    Auto),
                RowDefinitions = Rows.Define(
                    Star
                    ),
                Children =
                {
                    new Label()
                    {
                        Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"],
                        VerticalTextAlignment = TextAlignment.Start,
                        FontSize = 18
                    }
                        .Bind(Label.TextProperty,
                                path: ".",
                                convert: (MembershipPlan x) => x?.Name)
                        .Row(0)
                        .Column(0),
                    new Label()
                    {
                        HorizontalTextAlignment = TextAlignment.End,
                        TextColor = quaraVelBlue,
                        FontSize = 18
                    }
                        .Bind(Label.TextProperty,
                            path: ".",
                            convert: (MembershipPlan x) => x?.Price.ToFormattedUsd())
                        .Row(0)
                        .Column(1)
                }
            }
        };
    }
}
