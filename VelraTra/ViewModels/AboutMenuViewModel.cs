/*
 * Builds the About screen's menu and sends a tapped item to a screen or a web page. The
 * constructor fills the items from localized strings, plus one title formatted with the current
 * location name. The selection command then matches the tapped item's Title against those same
 * strings to choose an action. Web actions open the selected location's own link, and fall back to
 * the system-wide URL when that link is blank or whitespace.
 */
using VelraTra.Classes;
using VelraTra.Dependencies;
using VelraTra.Models;
using VelraTra.ViewModels.Profile;
using VelraTra.ViewModels.Walkthrough;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Skyline.Classic.Classes;

namespace VelraTra.ViewModels
{
    public class AboutMenuViewModel : BaseViewModel
    {
        public AboutMenuViewModel()
        {
            // The order added here is the order shown. Each Title is also the key the selection
            // command matches on, so a title changed here must also change in the command.
            var menuItems = new FastObservableCollection<MenuItem>();
            menuItems.Add(new MenuItem { Title = AppResources.GetLocalizedString("HowToUseThisApp") });
            // _aboutOperator is already set at this point because field initializers run before
            // the constructor body.
            menuItems.Add(new MenuItem { Title = _aboutOperator });
            menuItems.Add(new MenuItem { Title = AppResources.GetLocalizedString("Faq") });
            menuItems.Add(new MenuItem { Title = AppResources.GetLocalizedString("SponsorsPromotions") });
            menuItems.Add(new MenuItem { Title = AppResources.GetLocalizedString("EulaDescription") });
            menuItems.Add(new MenuItem { Title = AppResources.GetLocalizedString("ReportABikeProblem") });

            MenuItems = menuItems;

            Title = AppResources.GetLocalizedString("About");
        }

        public FastObservableCollection<MenuItem> MenuItems { get; set; }

        /// <summary>
        /// Formatted once, when the instance is created, so the title keeps the location name of
        /// that moment. The command compares against this same field, so matching still works if
        /// the name changes later.
        /// </summary>
        string _aboutOperator = string.Format(AppResources.GetLocalizedString("AboutLocation"),
                                              VellelorAppContext.Instance.CurrentLocationName);

        public IMvxCommand MenuOptionSelectedCommand
        {
            get
            {
                // A new command is built on each read of the property. The parameter's Title is
                // compared with each menu title in turn, and a title that matches none does
                // nothing.
                return new MvxCommand<MenuItem>(s =>
                {
                    var deviceService = Mvx.Resolve<IDeviceInteractionDependency>();

                    if (s.Title == AppResources.GetLocalizedString("HowToUseThisApp"))
                    {
                        ShowViewModel<WalkthroughViewModel>();
                    }
                    else if (s.Title == _aboutOperator)
                    {
                        // A blank or whitespace-only about link opens the system URL and returns,
                        // skipping the location-specific open below.
                        if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.SelectedLocation.LocationModel.AboutUrl))
                        {
                            deviceService.OpenUrl(VellelorAppContext.Instance.CurrentSystemInfo.Url);
                            return;
                        }
                        deviceService.OpenUrl(VellelorSettings.Instance.SelectedLocation.LocationModel.AboutUrl);
                    }
                    else if (s.Title == AppResources.GetLocalizedString("Faq"))
                    {
                        if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.SelectedLocation.LocationModel.FaqUrl))
                        {
                            deviceService.OpenUrl(VellelorAppContext.Instance.CurrentSystemInfo.Url);
                            return;
                        }

                        deviceService.OpenUrl(VellelorSettings.Instance.SelectedLocation.LocationModel.FaqUrl);
                    }
                    else if (s.Title == AppResources.GetLocalizedString("SponsorsPromotions"))
                    {
                        if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.SelectedLocation.LocationModel.SponsorsURL))
                        {
                            deviceService.OpenUrl(VellelorAppContext.Instance.CurrentSystemInfo.Url);
                            return;
                        }

                        deviceService.OpenUrl(VellelorSettings.Instance.SelectedLocation.LocationModel.SponsorsURL);
                    }
                    else if (s.Title == AppResources.GetLocalizedString("EulaDescription"))
                    {
                        ShowViewModel<TermsConditionsViewModel>();
                    }
                    else if (s.Title == AppResources.GetLocalizedString("ReportABikeProblem"))
                    {
                        // The same fallback as the other links, written as one conditional: an
                        // empty report link sends the user to the system URL.
                        var url = string.IsNullOrWhiteSpace(VellelorSettings.Instance.SelectedLocation.LocationModel.ReportBikeProblemURL)
                                      ? VellelorAppContext.Instance.CurrentSystemInfo.Url
                                      : VellelorSettings.Instance.SelectedLocation.LocationModel.ReportBikeProblemURL;
                        deviceService.OpenUrl(url);
                    }
                });
            }
        }
    }
}
