/*
 * An underlined, QuaraVelBlue text span whose tap action depends on which constructor built it. It
 * can open Url in the default browser, open it with a chosen BrowserLaunchMode, or navigate within
 * the Shell. Every constructor applies the same styling and then attaches one tap recognizer. Url
 * is read only when the tap runs, so it can be bound or set after construction.
 */
using Microsoft.Maui.ApplicationModel;
using System;

namespace VelraTra.UserInterface.Views
{
    public class HyperlinkSpan : Span
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(HyperlinkSpan), null);

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        public HyperlinkSpan()
        {
            TextDecorations = Microsoft.Maui.TextDecorations.Underline;
            TextColor = (Color)App.ResourceDictionary[nameof(Colors)]["QuaraVelBlue"];

            GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    // launch browser
                    await Browser.Default.OpenAsync(Url);
                }),
            });
        }

        /// <summary>
        /// The bool value is never read. Passing any bool only selects this overload, which uses
        /// Shell navigation instead of the browser.
        /// </summary>
        public HyperlinkSpan(bool isMauiPage)
        {
            TextDecorations = Microsoft.Maui.TextDecorations.Underline;
            TextColor = (Color)App.ResourceDictionary[nameof(Colors)]["QuaraVelBlue"];

            GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    // navigate to MAUI page
                    await Shell.Current.GoToAsync(Url);
                }),
            });
        }

        /// <summary>
        /// The command captures launchMode, so every tap on this span uses the mode given here.
        /// </summary>
        public HyperlinkSpan(BrowserLaunchMode launchMode)
        {
            TextDecorations = Microsoft.Maui.TextDecorations.Underline;
            TextColor = (Color)App.ResourceDictionary[nameof(Colors)]["QuaraVelBlue"];

            GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    // launch browser with launch mode
                    await Browser.Default.OpenAsync(Url, launchMode);
                }),
            });
        }
    }
}
