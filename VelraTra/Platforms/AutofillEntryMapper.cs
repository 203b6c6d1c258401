/*
 * Copies the autofill hint of an AutofillEntry onto the iOS text field behind its Entry handler by
 * setting the matching UITextContentType, so the keyboard can suggest saved values of that kind.
 */
using VelraTra.Core.Models.User;
using VelraTra.UserInterface.Views;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using UIKit;

namespace VelraTra.Platforms
{
    public static class AutofillEntryMapper
    {
        public static void Map(IElementHandler handler, IElement view)
        {
            // Any other view is left untouched, so only AutofillEntry instances get a content
            // type.
            if (view is not AutofillEntry) return;

            // The cast requires an EntryHandler, whose PlatformView is the UITextField that
            // receives the content type; any other handler type throws here.
            EntryHandler nativeHandler = (EntryHandler)handler;

            // Each known hint maps to the UIKit content type of the same name. A value not listed
            // falls through and leaves the field's current content type unchanged.
            switch (((AutofillEntry)view).UserAutofillContentTypes)
            {
                case UserAutofillContentTypes.GivenName:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.GivenName);
                    return;
                case UserAutofillContentTypes.FamilyName:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.FamilyName);
                    return;
                case UserAutofillContentTypes.TelephoneNumber:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.TelephoneNumber);
                    return;
                case UserAutofillContentTypes.EmailAddress:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.EmailAddress);
                    return;
                case UserAutofillContentTypes.CreditCardNumber:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.CreditCardNumber);
                    return;
                case UserAutofillContentTypes.CreditCardExpiration:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.CreditCardExpiration);
                    return;
                case UserAutofillContentTypes.CreditCardSecurityCode:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.CreditCardSecurityCode);
                    return;
                case UserAutofillContentTypes.PostalCode:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.PostalCode);
                    return;
                case UserAutofillContentTypes.OneTimeCode:
                    nativeHandler.PlatformView.SetTextContentType(UITextContentType.OneTimeCode);
                    return;
            }
        }
    }
}
