/*
 * Shows the terms and conditions as bound text in a padded scroll view and hides the shell tab
 * bar. Each time the page appears it swaps in a spinner until the view model finishes building,
 * then restores the scroll view kept in a field.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;

namespace VelraTra.UserInterface.Pages;

public class TermsAndConditionsPage: ContentPageBase<TermsAndConditionsViewModel>
{
    #region Private Variables

    private TermsAndConditionsViewModel _termsAndConditionsViewModel;
    private Label _termsAndConditionsLabel;
    /// <summary>
    /// This field keeps the built view so OnAppearing can put it back after the spinner.
    /// </summary>
    private ScrollView _scrollView;

    #endregion

    #region Initialization

    public TermsAndConditionsPage(TermsAndConditionsViewModel termsAndConditionsViewModel) 
    {
        InitializePage(termsAndConditionsViewModel);
    }

    #endregion

    #region UI Setup Functions

    protected override View SetupUI()
    {
        Shell.SetTabBarIsVisible(this, false);
        Title = AppResources.TermsAndConditions;

        _termsAndConditionsLabel = new Label();
        // The label binds to the view model's TermsAndConditions through the inherited binding
        // context.
        _termsAndConditionsLabel.Bind(Label.TextProperty, nameof(ViewModel.TermsAndConditions));

        _scrollView = new ScrollView
        {
            Content = _termsAndConditionsLabel,
            Padding = 20
        };

        return _scrollView;
    }

    protected override async void OnAppearing()
	{
		base.OnAppearing();

		// Show the page activity to indicate to the user that the page is loading
		Content = new ActivityIndicator
		{
			IsRunning = true,
			Color = Colors.Black
		};

		await ViewModel.BuildViewModel();
		Content = _scrollView;
	}

	#endregion
}
