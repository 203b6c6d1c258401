/*
 * Checks user-entered strings against regular expressions. The character-set checks for names,
 * streets, cities, apartment numbers and digits share IsMatch, while the email, phone, zip,
 * password, letter-only and PIN checks carry their own patterns. Every check returns false for
 * null or empty input and, where a 250 ms match timeout applies, returns false on timeout instead
 * of throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace VelraTra.Classes.Utility
{
    public class Validators
    {
        const string numeric = "0-9";
        const string alpha = "a-zA-Z";
        const string space = " ";
        const string singlequote = @"\'";
        const string hyphen = @"\-";
        const string comma = ",";
        const string dot = @"\.";
        const string pound = @"\#";
        const string accented = "àáâäãåąčćęèéêëėįìíîïńòóôöõøùúûüūÿýżźñçčšžÀÁÂÄÃÅĄĆČĖĘÈÉÊËÌÍÎÏĮŃÒÓÔÖÕØÙÚÛÜŲŪŸÝŻŹÑÇČŠŽð";
        /// <summary>
        /// Name characters are ASCII letters, apostrophe, hyphen and the accented letters, with no
        /// space or digit. cityChars adds a space, and streetChars adds a space, digits, comma and
        /// dot.
        /// </summary>
        const string nameChars = @"a-zA-Z\'\-àáâäãåąčćęèéêëėįìíîïńòóôöõøùúûüūÿýżźñçčšžÀÁÂÄÃÅĄĆČĖĘÈÉÊËÌÍÎÏĮŃÒÓÔÖÕØÙÚÛÜŲŪŸÝŻŹÑÇČŠŽð";
        const string cityChars = @" a-zA-Z\'\-àáâäãåąčćęèéêëėįìíîïńòóôöõøùúûüūÿýżźñçčšžÀÁÂÄÃÅĄĆČĖĘÈÉÊËÌÍÎÏĮŃÒÓÔÖÕØÙÚÛÜŲŪŸÝŻŹÑÇČŠŽð";
        const string streetChars = @" a-zA-Z0-9\'\-,\.àáâäãåąčćęèéêëėįìíîïńòóôöõøùúûüūÿýżźñçčšžÀÁÂÄÃÅĄĆČĖĘÈÉÊËÌÍÎÏĮŃÒÓÔÖÕØÙÚÛÜŲŪŸÝŻŹÑÇČŠŽð";
        const string apartmentNumberChars = @"0-9a-zA-Z\#\-";

        /// <summary>
        /// Wraps a set in ^[...]+$, so the whole input must be one or more characters from it. With
        /// nameChars, "O'Brien" passes, while "Mary Ann" fails on the space.
        /// </summary>
        static string CharSet(string chars)
        {
            return @"^[" + chars + "]+$";
        }

        /// <summary>
        /// Builds an unanchored negated class that matches one or more characters outside the set.
        /// </summary>
        static string AllCharsExcept(string chars)
        {
            return @"[^" + chars + "]+";
        }

        public static bool IsValidName(string input)
        {
            return IsMatch(input, CharSet(nameChars));
        }

        public static bool IsValidStreet(string input)
        {
            return IsMatch(input, CharSet(streetChars));
        }

        public static bool IsValidCity(string input)
        {
            return IsMatch(input, CharSet(cityChars));
        }

        /// <summary>
        /// Example: "12B" and "4-A" pass, while "Apt 4" fails because of the space.
        /// </summary>
        public static bool IsValidApartmentNumber(string input)
        {
            return IsMatch(input, CharSet(apartmentNumberChars));
        }

        public static bool IsNumeric(string input)
        {
            return IsMatch(input, CharSet(numeric));
        }

        private static bool IsMatch(string input, string pattern)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(input, pattern, RegexOptions.None, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        public static bool IsValidEmail(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }

            // Return true if strIn is in valid e-mail format. 
            try
            {
                return Regex.IsMatch(strIn,
                       @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                       @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                              RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts ten digits grouped 3-3-4, with optional parentheses around the first group and
        /// optional hyphens and spaces; "2231231234" and "(223) 123-1234" both match.
        /// </summary>
        public static bool IsValidPhoneNumber(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(strIn,
                       @"\(?\d{3}\)?-? *\d{3}-? *-?\d{4}", RegexOptions.IgnoreCase,
                       TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Five digits, optionally followed by a hyphen or whitespace and four more digits: "12345"
        /// and "12345-6789" pass, while "1234" and "123456" fail.
        /// </summary>
        public static bool IsValidZip(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(strIn,
                       @"^\d{5}(?:[-\s]\d{4})?$", RegexOptions.IgnoreCase,
                       TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        public static bool IsValidPassword(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(strIn,
                       "[&!*^%$();/<>+_.,#@a-zA-Z0-9]", RegexOptions.IgnoreCase,
                       TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Only ASCII letters pass, so an accented name such as "José" fails here even though
        /// IsValidName accepts it.
        /// </summary>
        public static bool IsValidLetterString(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(strIn,
                       @"^[a-zA-Z]+$", RegexOptions.IgnoreCase,
                       TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Exactly four ASCII digits: "0123" passes, while "123" and "12345" fail.
        /// </summary>
        public static bool IsValidDashPinCode(string dashPinCode)
        {
            if (string.IsNullOrEmpty(dashPinCode))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(dashPinCode, "^[0-9]{4}$");
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
