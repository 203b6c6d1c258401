/*
 * Shows the screen where the user types the SMS verification code, with the phone number shown in
 * a formatted subheader. SetupUI builds the controls and binds them to the view model's SmsCode,
 * PhoneNumber and SubmitCodeCommand. The constructor then hooks the code entry's Loaded event so
 * that focus lands there once. Tapping the new-code label runs the view model's
 * RequestNewCodeCommand through RequestNewCode, which disables the label and reports the outcome
 * in an alert chosen from SmsCodeError.
 */
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Common.Helpers;
using VelraTra.UserInterface.Common.Resource;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class PhoneNumberVerificationPage : ContentPageBase<PhoneNumberVerificationViewModel>
{
    private IconEntry _smsCode;
    private Label _newCodeLabel;

    public PhoneNumberVerificationPage(PhoneNumberVerificationViewModel viewModel)
    {
        InitializePage(viewModel);

        // _smsCode is assigned only in SetupUI, so this subscription depends on InitializePage
        // having built the controls first.
        _smsCode.Loaded += SmsCodeLoaded;
    }

    private void SmsCodeLoaded(object sender, EventArgs e)
    {
        // Focus moves only once the control is loaded, and the handler then unsubscribes so that
        // any later Loaded event leaves focus alone.
        _smsCode.Entry.Focus();
        _smsCode.Loaded -= SmsCodeLoaded;
    }

    protected override View SetupUI()
    {
        Shell.SetTabBarIsVisible(this, false);

        Title = string.Empty;
        // The error texts are put on the view model while the page is built, so they are in place
        // before the user can submit or request a code.
        ViewModel.ErrorTitle = AppResources.ErrorTitle;
        ViewModel.ErrorMsg = AppResources.ErrorSmsCode;

        var header = new Label
        {
            Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
            Text = AppResources.EnterVerificationCode
        };

        // The entry opens a numeric keyboard and offers SMS one-time-code autofill. Its
        // ReturnCommand drops focus when return is pressed, and the lambda reads the _smsCode
        // field only when it runs, by which time the field has been assigned.
        _smsCode = new IconEntry
        {
            Margin = new Thickness(-24, 0),
            IconName = "shield_icon.png",
            Entry = new AutofillEntry
            {
                Placeholder = AppResources.VerificationCode,
                Keyboard = Keyboard.Numeric,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                UserAutofillContentTypes = Core.Models.User.UserAutofillContentTypes.SMSOTP,
                ReturnCommand = new Command(() => _smsCode.Entry.Unfocus())
            }.Bind(Entry.TextProperty, nameof(ViewModel.SmsCode))
        };

        // Picks a display format by digit count: 10 digits such as 5551234567 show as (555)
        // 123-4567, 11 digits such as 15551234567 as +1(555) 123-4567, anything else as plain
        // digits. The number arrives digits only with the navigation, after the page is built.
        var subheader = new Label
        {
            FontSize = 15,
            VerticalTextAlignment = TextAlignment.Start
        }.Bind(Label.TextProperty, nameof(ViewModel.PhoneNumber), convert: (string phoneNumber) => phoneNumber?.Length switch
        {
            null => string.Empty,
            10 => $"{AppResources.VerificationCodeSubHeader} {Convert.ToInt64(phoneNumber):(###) ###-####}",
            11 => $"{AppResources.VerificationCodeSubHeader} {Convert.ToInt64(phoneNumber):+#(###) ###-####}",
            _ => $"{AppResources.VerificationCodeSubHeader} {Convert.ToInt64(phoneNumber):#}"
        });

        var submitButton = new Button
        {
            Text = AppResources.SubmitCode,
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
            VerticalOptions = LayoutOptions.End
        }.BindCommand((PhoneNumberVerificationViewModel vm) => vm.SubmitCodeCommand);

        _newCodeLabel = new Label
        {
            Text = AppResources.SendNewCode,
            TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"],
            HorizontalOptions = LayoutOptions.Center
        };

        // The handler awaits RequestNewCode inside an async lambda because event handlers can't
        // return a Task.
        var newCodeCommand = new TapGestureRecognizer();
        newCodeCommand.Tapped += async (object s, TappedEventArgs e) => await RequestNewCode();
        _newCodeLabel.GestureRecognizers.Add(newCodeCommand);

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
                Auto),

            Children = {
                header
                    .Row(0)
                    .Column(0),

                subheader                    
                    .Row(1)
                    .Column(0),

                _smsCode
                    .Row(2)
                    .Column(0),

                submitButton
                    .Row(3)
                    .Column(0),

                _newCodeLabel
                    .Row(4)
                    .Column(0)
            }
        };

        return page;
    }

    /// <summary>
    /// After the request, the label is greyed and its gesture recognizers are cleared, even if the
    /// request failed. Since the recognizer is added only in SetupUI, each page instance can ask
    /// for a new code once.
    /// </summary>
    private async Task RequestNewCode()
    {
        await ViewModel.RequestNewCodeCommand.ExecuteAsync(null);

        _newCodeLabel.TextColor = (Color)App.ResourceDictionary["Colors"]["Gray400"];
        _newCodeLabel.GestureRecognizers.Clear();

        // Any SmsCodeError value other than true leads to the success alert.
        if (ViewModel.SmsCodeError == true)
        {
            await Shell.Current.DisplayAlert(AppResources.ErrorTitle, AppResources.ErrorSmsCode, AppResources.Ok);
        }
        else
        {
            await Shell.Current.DisplayAlert(AppResources.SuccessLabel, AppResources.NewCodeSent, AppResources.Ok);
        }
    }
}
