/*
 * Static checks for usernames, passwords and email addresses, each with an overload that also
 * returns a localized reason. Each check tests its rules in order and records the message of the
 * first rule that fails. It reports success only when no reason was set. The length limits are
 * exposed as properties and inserted into the messages. Two helpers turn the current local time
 * into a whole-second count since the Unix epoch.
 */
using ValnoLor.Calculate.Common.Properties;
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace ValnoLor.Calculate.Common
{
    public class LoginHelper
    {
        public static int MinUsernameLength
        {
            get { return 4; }
        }
        public static int MaxUsernameLength
        {
            get { return 255; }
        }
        public static int MaxEmailLength
        {
            get { return 255; }
        }
        public static int MinPasswordLength
        {
            get { return 5; }
        }
        public static int MaxPasswordLength
        {
            get { return 31; }
        }

        public static bool ValidUsername(string username)
        {
            string reason;
            return ValidUsername(username, out reason);
        }
        /// <summary>
        /// Null and empty give the same message, then length is checked against 4 and 255, and last
        /// the regex allows only ASCII letters and digits. So a 3-character name fails on length
        /// before any character check.
        /// </summary>
        public static bool ValidUsername(string username, out string reason)
        {
            reason = string.Empty;

            if (username == null)
            {
                reason = strings.LoginHelper_Username_can_t_be_empty_;
            }
            else if (username.Length == 0)
            {
                reason = strings.LoginHelper_Username_can_t_be_empty_;
            }
            else if (username.Length < MinUsernameLength)
            {

                reason = String.Format(strings.LoginHelper_Username_too_short__Must_be_atleast__0__characters_long_, MinUsernameLength);
            }
            else if (username.Length > MaxUsernameLength)
            {

                reason = String.Format(strings.LoginHelper_Username_too_long__Must_be__0__characters_or_shorter_, MaxUsernameLength);
            }
            else if (!Regex.IsMatch(username, @"^[a-zA-Z0-9]+$"))
            {
                reason = strings.LoginHelper_Username_contains_invalid_characters__Use_only_numbers_and_letters_A_Z__small_or_large_;
            }

            return reason == string.Empty;
        }
        public static bool ValidPassword(string password)
        {
            string reason;
            return ValidPassword(password, out reason);
        }

        /// <summary>
        /// Same order as ValidUsername with a range of 5 to 31 characters; a 32-character password
        /// gets the too-long message even if it also contains symbols.
        /// </summary>
        public static bool ValidPassword(string password, out string reason)
        {
            reason = string.Empty;

            if (password == null)
            {
                reason = strings.LoginHelper_Password_can_t_be_empty_;
            }
            else if (password.Length == 0)
            {
                reason = strings.LoginHelper_Password_can_t_be_empty_;
            }
            else if (password.Length < MinPasswordLength)
            {
                reason = String.Format(strings.LoginHelper_Password_too_short__Must_be_atleast__0__characters_long_, MinPasswordLength);
            }
            else if (password.Length > MaxPasswordLength)
            {
                reason = String.Format(strings.LoginHelper_Password_too_long__Can_t_be_longer_than__0__characters_long_, MaxPasswordLength);
            }
            else if (!Regex.IsMatch(password, @"^[a-zA-Z0-9]+$"))
            {
                reason = strings.LoginHelper_Password_contains_invalid_characters__Use_only_numbers_and_letters_A_Z__upper_or_lower_case_;
            }
            else if (ValnoLor.Common.StringHelper.ContainsUnicode(password))
            {
                reason = strings.LoginHelper_Password_contains_invalid_unicode_characters__Use_only_numbers_and_letters_A_Z__upper_or_lower_case_;
            }
            return reason == string.Empty;
        }

        public static bool ValidEmail(string email)
        {
            string reason;
            return ValidEmail(email, out reason);
        }

        public static bool ValidEmail(string email, out string reason)
        {
            reason = string.Empty;

            if (string.IsNullOrEmpty(email))
            {
                reason = strings.LoginHelper_Email_is_required;
            }
            else if (email.Length > MaxEmailLength)
            {
                reason = String.Format(strings.LoginHelper_Email_too_long__Must_be__0__characters_or_shorter_, MaxEmailLength);
            }

            // Returning here means the pattern only runs on a non-empty address of at most 255
            // characters.
            if (reason != string.Empty) return false;

            // The local part is either dot-separated runs without spaces, brackets, quotes, commas
            // or similar marks, or a quoted string. The domain is either four dot-separated groups
            // of one to three digits in square brackets, or letter, digit and hyphen labels each
            // followed by a dot and ending in a final label of two or more letters.
            var emailPattern =string.Concat(
@"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@",
@"((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$");
            if (!Regex.IsMatch(email, emailPattern))
                reason = strings.LoginHelper_Invalid_email__please_verify;
            return reason == string.Empty;

        }

        /// <summary>
        /// Whole seconds times 1000, so the last three digits are always zero; 5 seconds gives
        /// 5000.
        /// </summary>
        public static long GetTotalTicks()
        {
            return GetTotalSeconds() * 1000L;
        }

        public static long GetTotalSeconds()
        {
            var now = DateTime.Now;
            // Dropping the sub-second part makes the result whole seconds. Local time is
            // subtracted from an epoch value with no time zone, so no UTC conversion takes place.
            var truncatedToSecond = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            // Get total seconds
            var totalSeconds = (truncatedToSecond - new DateTime(1970, 01, 01)).TotalSeconds;
            return (long)totalSeconds;
        }
    }
}
