/*
 * Shows text in the app's QuaraVelBlue colour. When tapped, it asks Shell to navigate to Url with
 * animation and passes UrlParameters along as navigation parameters.
 */
using System;
using System.Collections.Generic;

namespace VelraTra.UserInterface.Views
{
    public class HyperlinkLabel : Label
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(HyperlinkLabel), null);

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        /// <summary>
        /// The default dictionary is created once, here, so every label that has no UrlParameters
        /// of its own shares that same instance.
        /// </summary>
        public static readonly BindableProperty UrlParametersProperty = BindableProperty.Create(nameof(UrlParameters), typeof(Dictionary<string, object>), typeof(HyperlinkLabel), new Dictionary<string, object>());

        public Dictionary<string, object> UrlParameters
        {
            get { return (Dictionary<string, object>)GetValue(UrlParametersProperty); }
            set { SetValue(UrlParametersProperty, value); }
        }

        public HyperlinkLabel()
        {
            TextColor = (Color)App.ResourceDictionary[nameof(Colors)]["QuaraVelBlue"];

            GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    // Url and UrlParameters are read when the tap happens, not when the label is
                    // built, so either can be bound later.
                    await Shell.Current.GoToAsync(Url, true, UrlParameters);
                }),
            });
        }
    }
}
