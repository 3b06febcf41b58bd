/*
 * Static helpers, mostly extension methods on string and int. They cover lenient parsing, zero
 * padding, title-casing under the tr-TR culture, key lookup in "k=v&k=v" text, lookup tables for
 * currency symbols, month names and a numeric code, a ten-digit check-digit test, an email format
 * test, and a reflection type lookup. Several of them catch all exceptions and return "", 0 or
 * false instead of throwing. Others, such as ToCompleteZero and ToJsonKeyValue, throw on null
 * input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Wellevel.Lib.Helpers
{
    public static class SharedHelper
    {
        /// <summary>
        /// Matches the assembly by its manifest module's file name, not by its assembly name. If no
        /// loaded assembly matches, asm is null and the next line throws. If the type is not found,
        /// Assembly.GetType returns null.
        /// </summary>
        public static Type FindType(string typeName, string assemblyName)
        {
            var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.ManifestModule.Name == assemblyName);
            var type = asm.GetType(typeName);
            return type;
        }

        /// <summary>
        /// A null, empty or whitespace-only string becomes "". Anything else is trimmed at both
        /// ends.
        /// </summary>
        public static string ToTrim(this string data)
        {
            return !string.IsNullOrWhiteSpace(data) ? data.Trim() : "";
        }

        /// <summary>
        /// The tr-TR culture makes upper and lower casing follow Turkish rules, for example "i"
        /// uppercases to "İ".
        /// </summary>
        internal static readonly CultureInfo ci = new CultureInfo("tr-TR");

        /// <summary>
        /// A null or whitespace-only string is returned unchanged, so null stays null. Otherwise
        /// the text is lowercased, split on single spaces with empty pieces skipped, and each word
        /// gets an uppercase first letter. Runs of spaces collapse to one, so "bir  İKİ" becomes
        /// "Bir İki". Tabs stay inside words. Any exception gives "".
        /// </summary>
        public static string ToTitleCase(this string str)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(str))
                    return str;

                str = str.Trim();

                var words = str.ToLower(ci).Split(' ');
                var newValue = "";
                bool isFirst = true;

                foreach (var word in words)
                {
                    if (string.IsNullOrWhiteSpace(word))
                        continue;

                    if (!isFirst)
                        newValue += " ";
                    else
                        isFirst = false;

                    newValue += word.Substring(0, 1).ToUpper(ci) + word.Substring(1, word.Length - 1);
                }

                return newValue;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Produces a JSON array of [key, value] pairs, not a JSON object. Every value is turned
        /// into a string first, so {"a": 1} becomes [["a", "1"]]. A null value becomes "".
        /// </summary>
        public static string ToJson(this Dictionary<string, object> data)
        {
            var keyValues = data.Select(d => string.Format("[{0}, {1}]", JsonConvert.ToString(d.Key), JsonConvert.ToString(Convert.ToString(d.Value))));
            return "[" + string.Join(",", keyValues) + "]";
        }

        /// <summary>
        /// Codes 0 and 1 return 0, and so does any code outside 0 to 5.
        /// </summary>
        public static double ToVergiOran(this int vergiNo)
        {
            switch (vergiNo)
            {
                case 0: return 0.00;
                case 1: return 0.00;
                case 2: return 1.00;
                case 3: return 8.00;
                case 4: return 18.00;
                case 5: return 26.00;
                default: return 0.00;
            }
        }

        /// <summary>
        /// Builds a string of that many zeros, so 3 gives "000". Zero or a negative length gives
        /// "".
        /// </summary>
        public static string ToCreateZero(this int length)
        {
            var result = "";

            for (int i = 0; i < length; i++)
            {
                result += "0";
            }

            return result;
        }

        public static double ToDouble(this string data)
        {
            try
            {
                return Convert.ToDouble(data);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Null, non-numeric text and values outside the int range all give 0. For example, "12a"
        /// gives 0.
        /// </summary>
        public static int ToInt(this string data)
        {
            try
            {
                return Convert.ToInt32(data);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Walks the last count characters from right to left. Digits are kept, and non-digits or
        /// positions before the string's start become "0". For example, "12a5" with count 3 gives
        /// "205", and "7" with count 3 gives "007".
        /// </summary>
        public static string ToDecimalConverter(this string input, int count)
        {            
            var result = "";

            for (var i = 0; i < count; i++)
            {
                if (!string.IsNullOrWhiteSpace(input) && (input.Length - 1 - i) >= 0 && char.IsDigit(input[input.Length - 1 - i]))
                {
                    result = input[input.Length - 1 - i].ToString() + result;
                }
                else
                {
                    result = "0" + result;
                }
            }

            return result;
        }

        /// <summary>
        /// Skips every non-digit and joins the remaining digits into one number, read from the
        /// right. For example, "1.234,5" gives 12345. Null gives 0.
        /// </summary>
        public static int ToNumberSeperator(this string input)
        {
            if (input == null)
                return 0;

            int result = 0;
            int multiplier = 1;

            for (int i = input.Length - 1; i >= 0; i--)
            {
                if (char.IsDigit(input[i]))
                {
                    result += (input[i] - '0') * multiplier;
                    multiplier *= 10;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses text shaped like "x=1&amp;y=2": key "y" gives "2". The first match wins, and only
        /// the first '=' splits, so "a=b=c" gives "b=c" for key "a". A key with no '=' gives "". A
        /// missing key also gives "". No URL decoding is done. Null content throws.
        /// </summary>
        public static string ToJsonKeyValue(this string content, string key)
        {
            var result = "";
            var detaySplits = content.Split('&');
            for (int i = 0; i < detaySplits.Length; i++)
            {
                if (detaySplits[i] != null && detaySplits[i] != "")
                {
                    var dSplits = detaySplits[i].Split(new[] { '=' }, 2);
                    if (dSplits[0] == key)
                    {
                        result = dSplits.Length > 1 ? dSplits[1] : "";
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only 0, 1 and 2 map to a symbol. Any other number gives "".
        /// </summary>
        public static string ToDovizSembol(this int dovizNo)
        {
            switch (dovizNo)
            {
                case 0: return "₺";
                case 1: return "$";
                case 2: return "€";
                default: return "";
            }
        }

        /// <summary>
        /// Returns a string.Format pattern with the symbol in front of the {0} placeholder. Unknown
        /// codes give just "{0}".
        /// </summary>
        public static string ToDovizFormat(this int dovizNo)
        {
            switch (dovizNo)
            {
                case 0: return "₺ {0}";
                case 1: return "$ {0}";
                case 2: return "€ {0}";
                default: return "{0}";
            }
        }

        /// <summary>
        /// Left-pads with zeros up to length, so "42" with 5 gives "00042". Longer strings come
        /// back uncut. Null data throws.
        /// </summary>
        public static string ToCompleteZero(this string data, int length)
        {
            string lastData = "";
            if (data.Length < length)
            {
                for (int i = 0; i < (length - data.Length); i++)
                {
                    lastData += "0";
                }

                return lastData + data;
            }
            else
            {
                return data;
            }
        }

        /// <summary>
        /// Only a 10-character string can pass. For each of the first nine digits d at position i,
        /// V = (d + 9 - i) % 10 and Vv = V * 2^(9-i) % 9, with 9 used instead of 0 when V is
        /// nonzero. The tenth digit must equal (10 - sum % 10) % 10. For "1234567890" every V is 0,
        /// so the sum is 0 and the check digit 0 matches. Non-digits or null make the parsing
        /// throw, which returns false.
        /// </summary>
        public static bool IsVKN(this string vkn)
        {
            try
            {
                if (vkn.Length == 10)
                {
                    int[] V = new int[9];
                    int[] Vv = new int[9];
                    for (int i = 0; i < 9; i++)
                    {
                        V[i] = (int.Parse(vkn[i].ToString()) + 9 - i) % 10;
                        Vv[i] = (V[i] * (int)Math.Pow(2, (9 - i)) % 9);
                        if ((V[i] != 0) && (Vv[i] == 0))
                            Vv[i] = 9;
                    }
                    return ((10 - (Vv.Sum() % 10)) % 10 == int.Parse(vkn[9].ToString()));
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Mail Control
        public static bool IsValidMail(this string emailAddress)
        {
            try
            {
                var m = new System.Net.Mail.MailAddress(emailAddress);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Months 1 to 12 map to their names. Any other number gives "".
        /// </summary>
        public static string ToMonthName(this int month)
        {
            switch (month)
            {
                case 1: return "Ocak";
                case 2: return "Şubat";
                case 3: return "Mart";
                case 4: return "Nisan";
                case 5: return "Mayıs";
                case 6: return "Haziran";
                case 7: return "Temmuz";
                case 8: return "Agustos";
                case 9: return "Eylül";
                case 10: return "Ekim";
                case 11: return "Kasım";
                case 12: return "Aralık";
                default: return "";
            }
        }

        /// <summary>
        /// Whitespace-only input becomes "" rather than being searched. A null or empty oldVal
        /// makes string.Replace throw.
        /// </summary>
        public static string ToReplace(this string input, string oldVal, string newVal)
        {
            return string.IsNullOrWhiteSpace(input) ? "" : input.Replace(oldVal, newVal);
        }

        /// <summary>
        /// Null or whitespace-only input becomes "". Anything else is returned as is, untrimmed.
        /// </summary>
        public static string ToDefault(this string input)
        {
            return string.IsNullOrWhiteSpace(input) ? "" : input;
        }        
    }
}
