/*
 * A centered, bottom-aligned transparent button that navigates to the sign-in tab. The constructor
 * that takes an INavigationProvider sets its IsNavigating flag before navigating; the
 * parameterless constructor navigates without touching any flag.
 */
using VelraTra.Resources.Translations;
using VelraTra.Core.Services;

namespace VelraTra.UserInterface.Views
{
    public class SignInFooterButton : Button
    {
        private readonly INavigationProvider _navigationProvider;

        public SignInFooterButton(INavigationProvider navigationProvider)
        {
            _navigationProvider = navigationProvider;

            VerticalOptions = LayoutOptions.End;
            HorizontalOptions = LayoutOptions.Center;
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonTransparent"];
            Text = AppResources.AlreadyHaveAnAccountSignIn;
            Command = new Command(async void () =>
            {
                _navigationProvider.IsNavigating = true;
                // The "///" prefix makes this an absolute Shell route, so the sign-in tab replaces
                // the current navigation stack rather than being pushed onto it.
                await Shell.Current.GoToAsync("///SignInTab");
            });
        }

        public SignInFooterButton()
        {
            VerticalOptions = LayoutOptions.End;
            HorizontalOptions = LayoutOptions.Center;
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonTransparent"];
            Text = AppResources.AlreadyHaveAnAccountSignIn;
            Command = new Command(async void () => await Shell.Current.GoToAsync("///SignInTab"));
        }
    }
}
