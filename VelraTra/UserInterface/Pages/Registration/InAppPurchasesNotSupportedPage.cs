/*
 * Builds a page titled with a localized "how to get a pass" string. It shows localized explanatory
 * text, a hyperlink to the view model's selected system, three bullet lines and a blue button that
 * opens that system's URL in the external browser. The hyperlink reads its values through
 * bindings, and the button reads its URL once, when the page is built.
 */
using VelraTra.Resources.Styles;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels.Registration;

using CommunityToolkit.Maui.Markup;

namespace VelraTra.UserInterface.Pages.Registration;

/// <summary>
/// Page typed to InAppPurchasesNotSupportedViewModel through ContentPageBase, whose ViewModel
/// property is read in SetupUI.
/// </summary>
public class InAppPurchasesNotSupportedPage : ContentPageBase<InAppPurchasesNotSupportedViewModel>
{
    public InAppPurchasesNotSupportedPage(InAppPurchasesNotSupportedViewModel viewModel)
    {
        InitializePage(viewModel);
    }
    protected override View SetupUI()
    {
        Title = VelraTra.Resources.Translations.AppResources.HowToGetAPass;
        // The button handler captures this value when the UI is built, so it keeps this URL even
        // if SelectedSystem changes later. The hyperlink span below follows SelectedSystem.Url
        // through its binding instead.
        string url = ViewModel.SelectedSystem.Url;
        return
            new StackLayout
            {
                Margin = new Thickness(20),
                Children =
                {
                    new Label
                    {
                        Margin = new Thickness(0, 10),
                        FormattedText = new()
                        {
                            Spans = {
                                new Span{
                                    // The first label has three spans. The first holds fixed text.
                                    // The second is a hyperlink whose text is SelectedSystem.Name
                                    // passed through the localized format string, or an empty
                                    // format if that resource is null, and whose URL is
                                    // SelectedSystem.Url. Both are bound to ViewModel. The third
                                    // adds a closing period.
                                    Text = AppResources.InAppPurchasesNotSupportedDescription1,
                                    FontFamily = "OpenSansRegular"
                                },
                                new HyperlinkSpan(Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External)
                                {
                                    FontFamily = "OpenSansRegular"
                                }.Bind(Span.TextProperty, "SelectedSystem.Name", BindingMode.OneWay, stringFormat: AppResources.InAppPurchasesNotSupportedDescription1Hyperlink ?? "", source: ViewModel).Bind(HyperlinkSpan.UrlProperty, "SelectedSystem.Url", source: ViewModel),
                                new Span{
                                    Text = ".",
                                    FontFamily = "OpenSansRegular"
                                }
                            }
                        }
                    },
                    new Label
                    {
                        Text = AppResources.InAppPurchasesNotSupportedDescription2
                    },
                    new Label
                    {
                        Text =  "• " + AppResources.InAppPurchasesNotSupportedBullet1,
                        Margin = new Thickness(10, 0, 0, 0)
                    },
                    new Label
                    {
                        Text =  "• " + AppResources.InAppPurchasesNotSupportedBullet2,
                        Margin = new Thickness(10, 0, 0, 0)
                    },
                    new Label
                    {
                        Text = "• " + AppResources.InAppPurchasesNotSupportedBullet3,
                        Margin = new Thickness(10, 0, 0, 0)
                    },
                    new Button
                    {
                        Text = AppResources.GetAPass,
                        Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
                        Margin = new Thickness(0, 20)
                    }.Invoke(button => button.Clicked += async (s, e) => await OpenBrowser(url))
                }
            };
    }

    /// <summary>
    /// Opens the URL outside the app. Any exception from the launch is caught and discarded, so a
    /// failed launch leaves the user on this page with no message.
    /// </summary>
    private async Task OpenBrowser(string url)
    {
        try
        {
            await Microsoft.Maui.ApplicationModel.Browser.Default.OpenAsync(url, Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External);
        }
        catch (Exception)
        {
        }
    }
}
