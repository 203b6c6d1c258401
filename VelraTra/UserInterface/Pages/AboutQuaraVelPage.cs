/*
 * Lays out a scrollable About page: an intro paragraph, an image, a sentence ending in a tappable
 * link that opens the app walkthrough modally, a sentence ending in a hyperlink span to the
 * operator website, and the app version with its build number. Each sentence is a FormattedString
 * made of a plain lead-in span, the link span and a closing period span, so the link sits inline
 * within a single label.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using VelraTra.UserInterface.Views;
using System.Reactive.Linq;

namespace VelraTra.UserInterface.Pages;

public class AboutQuaraVelPage : ContentPageBase<AboutQuaraVelViewModel>
{
    private AboutQuaraVelViewModel _aboutQuaraVelViewModel = null!;

    public AboutQuaraVelPage(AboutQuaraVelViewModel aboutQuaraVelViewModel)
	{
        InitializePage(aboutQuaraVelViewModel);
    }

    protected override View SetupUI()
    {
        Title = AppResources.AboutQuaraVelPageTitle;

        var underlineBicycleTransitLink = new HyperlinkSpan
        {
            Text = AppResources.BicycleTransitWebsite,
            Url = "https://www.operator-site.example/",
            FontFamily = "OpenSansRegular"
        };

        // Span order is the reading order: lead-in text, then the link, then the period that
        // closes the sentence.
        var formattedString = new FormattedString();
        formattedString.Spans.Add(
            new Span
            {
                Text= AppResources.AboutQuaraVelPageWebsite,
                FontFamily = "OpenSansRegular"
            });
        formattedString.Spans.Add(underlineBicycleTransitLink);
        formattedString.Spans.Add(new Span
        {
            Text = ".",
            FontFamily = "OpenSansRegular"
        });

        // Underline and color are set by hand so this plain span looks like a link; the color is
        // looked up from the app's Colors resource group when the page is built.
        var howItWorksLink = new Span
        {
            Text = AppResources.HowItWorks,
            TextDecorations = TextDecorations.Underline,
            TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"]
        };
        var howItWorksTap = new TapGestureRecognizer();
        // Each tap pushes a new walkthrough page with its own fresh view model, modally over the
        // current Shell navigation.
        howItWorksTap.Tapped += async (s, e) =>
        {
            await Shell.Current.Navigation.PushModalAsync(new AppWalkthroughPage(new AppWalkthroughViewModel()));
        };
        howItWorksLink.GestureRecognizers.Add(howItWorksTap);

        var howToUseParagraph = new FormattedString();
        howToUseParagraph.Spans.Add(
            new Span
            {
                Text = AppResources.AboutQuaraVelPageHowItWorks,
                FontFamily = "OpenSansRegular"
            });
        howToUseParagraph.Spans.Add(howItWorksLink);
        howToUseParagraph.Spans.Add(new Span
        {
            Text = ".",
            FontFamily = "OpenSansRegular"
        });

        // The last label shows version and build as, for example, "2.3.1 (45)"; its 50-unit height
        // with end-aligned text sets that line apart below the paragraphs.
        var layout = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(15, 10),
            Spacing = 12,
            Children =
            {
                new Label {
                    Text = AppResources.AboutQuaraVelPageParagraph
                },
                new Image {
                    Source = ImageSource.FromFile("about_quaravel_page_img.png"),
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 150.0
                },
                new Label
                {
                    FormattedText = howToUseParagraph
                },
                new Label
                {
                    FormattedText = formattedString
                },
                new Label
                {
                    Text = AppInfo.VersionString + " (" + AppInfo.BuildString + ")",
                    HeightRequest = 50.0,
                    VerticalTextAlignment = TextAlignment.End
                }
            }
        };

        // The ScrollView lets the stacked labels and image scroll when their combined height
        // exceeds the screen.
        return new ScrollView
        {
            Content = layout
        };
    }
}
