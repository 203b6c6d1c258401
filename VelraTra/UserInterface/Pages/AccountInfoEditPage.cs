#region Usings

using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Input;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Markup;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Alerts;
using VelraTra.UserInterface.Views;
using CommunityToolkit.Maui.Markup.LeftToRight;
using FFImageLoading;
using Microsoft.Maui.Platform;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

#endregion

namespace VelraTra.UserInterface.Pages {
  public class AccountInfoEditPage : ContentPageBase<AccountInfoEditViewModel> {
    #region Properties
    
    IconEntry _firstName;
    #endregion

    #region Constructor

    public AccountInfoEditPage(AccountInfoEditViewModel viewModel) {
      InitializePage(viewModel);
      // Runs after the base constructor path has called SetupUI through InitializePage, so
      // _firstName is assigned by now; subscribing earlier would throw on a null field.
      _firstName.Loaded += FirstNameEntry_Loaded;
    }

    #endregion

    #region Private Methods
    void FirstNameEntry_Loaded(object sender, EventArgs e)
    {
      // Focus is deferred to Loaded because the native entry cannot take focus before it is
      // attached to the visual tree.
      _firstName.Entry.Focus();
      // Unsubscribes so focus is forced only on the first load, not each time the view is
      // reloaded.
      _firstName.Loaded -= FirstNameEntry_Loaded;
    }

    protected override View SetupUI() {
      // Disconnects the toolkit's automatic scroll-to-focused-entry behaviour while this page is
      // built.
#if IOS
      KeyboardAutoManagerScroll.Disconnect();
#endif
      Shell.SetTabBarIsVisible(this, false);

      //Editing member info
      var quaraVelBlue = (Color) App.ResourceDictionary["Colors"]["QuaraVelBlue"];

      TapGestureRecognizer saveTapGesture = new TapGestureRecognizer();
      // The handler is async void through the lambda, so an exception thrown by UpdateAccountInfo
      // is not caught here.
      saveTapGesture.Tapped += async (s, e) => await OnSaveTapped(s, e);
      Label saveLabel = new Label {Text = AppResources.Save, TextColor = quaraVelBlue, HorizontalTextAlignment = TextAlignment.End, VerticalOptions = LayoutOptions.Center};
      saveLabel.GestureRecognizers.Add(saveTapGesture);

      var titleView = new Grid
      {
          ColumnDefinitions = Columns.Define(Star,Auto),
          Children =
          {
              new Label { Text = AppResources.EditProfileInfo, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"], HorizontalTextAlignment = TextAlignment.Center }.Center().Column(0),
              saveLabel.Column(1)
          },
          Margin = new Thickness(5,0)
      };
      Shell.SetTitleView(this, titleView);
      Shell.SetBackButtonBehavior(this, new BackButtonBehavior{
        TextOverride = AppResources.Back,
        Command = GoBackCommand
      });
 
      var grid = new Grid {
        RowDefinitions = Rows.Define( Auto, Auto, Auto, Auto, Auto),
        ColumnDefinitions = Columns.Define(Star),
        RowSpacing = 12,
        Margin = new Thickness(0,5,0,0),
      };

      var indicator = new ActivityIndicator {Color = Colors.Black, ZIndex = 1000, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center}
        .Bind(ActivityIndicator.IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel)
        .Bind(ActivityIndicator.IsRunningProperty, nameof(ViewModel.IsRunning), source: ViewModel);
      // A white overlay spanning all five rows, with a negative margin to reach past the grid
      // edge, hides the form while IsRunning is true. The indicator sits above it at a higher
      // ZIndex.
      grid.Add(new BoxView { Color = Colors.White, ZIndex = 1, Margin = new Thickness(-20)}
        .Bind(IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel)
        .RowSpan(5));
      grid.Add(indicator.RowSpan(5));

      _firstName = new IconEntry
      {
        IconName = "sign_in_icon",
        Entry = new AutofillEntry
        {
          Placeholder = AppResources.FirstName,
          ReturnType = ReturnType.Next,
          Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
        }.Bind(Entry.TextProperty, "UserRequest.FirstName"),
        _contentType = "Name"
      };
      grid.Add(_firstName);
      grid.Add(new IconEntry
        {
          Entry = new AutofillEntry
            {
              Placeholder = AppResources.LastName,
              ReturnType = ReturnType.Next,
              Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
            }.Bind(Entry.TextProperty, "UserRequest.LastName"),
          _contentType = "Name"
        }, 0, 1);
      
      grid.Add(new IconEntry
      {
        IconName = "envelope_icon",
        Entry = new AutofillEntry
        {
          Placeholder = AppResources.Email,
          Keyboard = Keyboard.Email,
          ReturnType = ReturnType.Next,
          Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
        }.Bind(Entry.TextProperty, "UserRequest.Email"),
        _contentType = "Name"
      }, 0, 2);
      grid.Add(new IconEntry
      {
        IconName = "lock_icon",
        Entry = new AutofillEntry
        {
          Placeholder = AppResources.Password,
          IsPassword = true,
          ReturnType = ReturnType.Done,
          Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
        }.Bind(Entry.TextProperty, "UserRequest.Password")
        .Bind(Entry.IsPasswordProperty, nameof(ViewModel.ShowPassword), BindingMode.OneWay, new InvertedBoolConverter()),
        _contentType = "Name"
      }, 0, 3);
      // This button and the next share the password cell; their visibility bindings are opposite,
      // so exactly one shows at a time and both invoke the same toggle command.
      grid.Add(new ImageButton
      {
        Margin = new Thickness(16, 0),
        HeightRequest = 32,
        WidthRequest = 32,
        VerticalOptions = LayoutOptions.Center,
        HorizontalOptions = LayoutOptions.End,
        Source = "show_icon"
      }.Bind(IsVisibleProperty, nameof(ViewModel.ShowPassword), BindingMode.OneWay, new InvertedBoolConverter())
      .BindCommand((AccountInfoEditViewModel vm) => vm.ToggleShowPasswordCommand), 0, 3);
      // Starts hidden so only the plain icon shows before the binding applies; the tint marks the
      // revealed state.
      grid.Add(new ImageButton
      {
        IsVisible = false,
        Margin = new Thickness(16, 0),
        HeightRequest = 32,
        WidthRequest = 32,
        VerticalOptions = LayoutOptions.Center,
        HorizontalOptions = LayoutOptions.End,
        Source = "show_icon",
        Behaviors = { new IconTintColorBehavior { TintColor = quaraVelBlue } }
      }.Bind(IsVisibleProperty, nameof(ViewModel.ShowPassword), BindingMode.OneWay)
      .BindCommand((AccountInfoEditViewModel vm) => vm.ToggleShowPasswordCommand), 0, 3);

      // Read-only: the phone number is changed only through the edit link in the same row.
      grid.Add(new IconEntry
      {
        IconName = "phone_icon_black",
        Entry = new AutofillEntry
        {
          Placeholder = AppResources.Phone,
          ReturnType = ReturnType.Next,
          Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
          IsReadOnly = true
        }.Bind(Entry.TextProperty, "UserRequest.Phone"),
        _contentType = "Phone"
      }, 0, 4);
      
      grid.Add(new HyperlinkLabel {
        Text = AppResources.Edit,
        TextColor = quaraVelBlue,
        Margin = new Thickness(16,0),
        HorizontalTextAlignment = TextAlignment.End,
        VerticalOptions = LayoutOptions.Center,
        Url = "EnterPhoneNumberPage"
      }, 0, 4);

      return grid;
    }
    async Task OnSaveTapped(object sender, EventArgs e)
    {
        // Navigation happens only on success; on failure the page stays open with the entered
        // values.
        bool success = await ViewModel.UpdateAccountInfo();
        if (success) {
          await Shell.Current.GoToAsync("//SignInTab");
        }
    }
    #endregion

    /// <summary>
    /// Each read builds a new Command; the back button is given one instance once in SetupUI.
    /// </summary>
    ICommand GoBackCommand => new Command(async () =>
    {
      await Shell.Current.GoToAsync("//SignInTab");
    });
  }
}
