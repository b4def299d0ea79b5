/*
 * Normalizes numbers and dates. The ToEnglishNumber overloads keep only the characters
 * char.IsDigit accepts and rebuild the number from their numeric values. ToGreg and NowGreg format
 * a date as invariant-culture text and parse it back.
 */
namespace QuitSmoking2018.Classes {
    using System;
    using System.Globalization;
    public static class ExtnestionGeneric {
        public static int ToEnglishNumber(this string input) {
            string temp = "";
            for (int i = 0; i < input.Length; i++) {
                if (char.IsDigit(input[i])) {
                    // Each digit's numeric value is appended as text, so non-ASCII decimal digits
                    // become 0–9. For example, Arabic-Indic three and four give "34", which
                    // converts to 34. Signs and separators are dropped, so -5 becomes 5, and input
                    // with no digits leaves an empty string that Convert rejects.
                    temp += char.GetNumericValue(input, i);
                }
            }
            return Convert.ToInt32(temp);
        }
        public static int ToEnglishNumber(this int input1) {
            var input = input1.ToString();
            string temp = "";
            for (int i = 0; i < input.Length; i++) {
                if (char.IsDigit(input[i])) {
                    temp += char.GetNumericValue(input, i);
                }
            }
            return Convert.ToInt32(temp);
        }
        public static long ToEnglishNumber(this long input1) {
            var input = input1.ToString();
            string temp = "";
            for (int i = 0; i < input.Length; i++) {
                if (char.IsDigit(input[i])) {
                    temp += char.GetNumericValue(input, i);
                }
            }

            return Convert.ToInt64(temp);
        }
        public static DateTime ToGreg(this DateTime input) {
            // The format has no fraction of a second, so 12:30:45.678 comes back as 12:30:45.
            return Convert.ToDateTime(input.ToString("dddd, dd MMMM yyyy HH:mm:ss", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Ignores its receiver and uses the current local time.
        /// </summary>
        public static DateTime NowGreg(this DateTime input) {
            return Convert.ToDateTime(DateTime.Now.ToString("dddd, dd MMMM yyyy HH:mm:ss", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

    }
}
