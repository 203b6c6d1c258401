/*
 * Maps server error codes to user-facing messages. GetMessageForCode returns the stored text for a
 * known code and otherwise returns the code itself, so callers get a displayable string for any
 * non-null code. Registration codes and profile-update codes share identical texts, for example
 * "RegistrationUserEmailInvalid" and "UserEmailInvalid".
 */
using System.Collections.Generic;

namespace VelraTra.Classes
{
    public static class ErrorCodes
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer, so "promocodeexpired" does not find the
        /// "PromoCodeExpired" entry and comes back unchanged. The table is filled once by the
        /// static initializer, and nothing here changes it afterwards.
        /// </summary>
        private static Dictionary<string, string> _errorCodes = new Dictionary<string, string>
        {
            { "ProgramNotFoundForSubscriptionType", "A program must exist for the subscription type." },
            { "RegistrationPromoCodeInvalid", "The promotion code must be valid for the program and subscription type." },
            { "PromoCodeMissing", "The promotion code is not valid." },
            { "PromoCodeExpired", "The promotion code is valid, but has expired." },
            { "PromoCodeInvalidEmailDomain", "The promotion code is not supported for the user’s email domain." },
            { "PromoCodeUseLimitReached", "The promotion code’s use limit is exceeded." },
            { "PromoCodeNotValidDate", "The promotion code is not valid now. It may not have startd yet." },
            { "RegistrationUserDashPinCodeInvalid", "Please enter a 4-digit Dash PIN." },
            { "RegistrationUserEmailInvalid", "A valid email address format such as abc@abc.com" },
            { "RegistrationUserEmailAlreadyInUse", "The email must not be in use already." },
            { "RegistrationUserPasswordInvalid", "The password must be at least 5 characters (letters, numbers, and symbols allowed)." },
            { "RegistrationUserFirstNameInvalid", "The first name may only contain word characters, spaces, dashes, and punctuation. It cannot be longer than 64 characters." },
            { "RegistrationUserLastNameInvalid", "The last name may only contain word characters, spaces, dashes, and punctuation. It cannot be longer than 64 characters." },
            { "RegistrationUserPhoneNumberInvalid", "The phone number may only contain numeric digits. No symbols should be used (e.g. 2231231234)." },
            { "RegistrationUserZipcodeInvalid", "The zip code should only contain letters, number, dashses and spaces." },
            { "RegistrationNotAcceptedEula", "The accepted eula must be set to ‘true’ in order to register a user." },
            { "PaymentError", "There was an error processing your credit card. Please verify your payment information & try again." },
            { "UserEmailInvalid", "A valid email address format such as abc@abc.com" },
            { "UserPhoneNumberInvalid", "The phone number may only contain numeric digits. No symbols should be used (e.g. 2231231234)" },
            { "UserFirstNameInvalid", "The first name may only contain word characters, spaces, dashes, and punctuation. It cannot be longer than 64 characters." },
            { "UserLastNameInvalid", "The last name may only contain word characters, spaces, dashes, and punctuation. It cannot be longer than 64 characters." },
            { "UserZipcodeInvalid", "The zip code should only contain letters, number, dashses and spaces." },
            { "AutoRenewInvalid", "Auto Renew is not valid for the membership type" },
            { "OptInEmailInvalid", "Value must be a boolean" },
            { "SaveFailure", "Unexpected error occured while saving the user" },
            { "InvalidRoute", "A route or segment of the route can not be determined. Check for impossible routes (e.g. routes over oceans without ferry connections) or coordinates too far away from a road. Or, no Kiosk found within 2 miles of the Start location that contains available bikes." },
            { "ErrorGeneratingRoute", "Invalid parameters or a server error occured." },

        };

        /// <summary>
        /// Example: "PromoCodeExpired" returns "The promotion code is valid, but has expired.",
        /// while an unlisted code such as "TripLimit" comes back as "TripLimit". A null code makes
        /// ContainsKey throw ArgumentNullException instead of returning anything.
        /// </summary>
        public static string GetMessageForCode(string code)
        {
            // The conditional returns the stored text on a hit and the input code on a miss.
            return _errorCodes.ContainsKey(code) ? _errorCodes[code] : code;
        }
    }
}
