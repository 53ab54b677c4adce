/*
 * Parses free-form phone number text into an international code, an area prefix and a local
 * number, and compares, sorts and prints numbers from those parts. Normalize first looks in a
 * shared static cache keyed by the raw text. On a miss it may respace an unspaced number by a
 * country prefix lookup. It then reads the parts from a regex, adds the result to the cache and
 * returns it. The equality helpers differ in how strict they are: parts, parts with zero-trimmed
 * prefixes, or raw text.
 */
using System;
using System.Collections.Generic;
using Evrefen.Common;
using System.Globalization;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data
{
    [Serializable]
    public class PhoneNumber : IComparable<PhoneNumber>
    {
        /// <summary>
        /// Four alternatives, tried in order. The first two read a "+", "++" or "00" start with a 1
        /// to 5 digit code not starting with 0, then a prefix and a number; the first separates
        /// them with dashes or slashes and the second with whitespace. The third reads a prefix and
        /// a number split by whitespace, and the fourth reads only digits and dashes. For example,
        /// "+49 30 1020" matches the second with International "49", Prefix "30" and Number "1020".
        /// </summary>
        private static readonly Regex AddressRegex = new Regex(@"([\+]{1,2}|[0]{2})\s*(?<International>[1-9]{1}[0-9]{0,4})\s*[\-\\\/]+\s*\(*(?<Prefix>[0-9]*)\)*\s*[\-\\\/]+\s*(?<Number>[1-9]{1}[0-9\s-]+)|([\+]{1,2}|[0]{2})\s*(?<International>[1-9]{1}[0-9]{0,4})\s+\(*(?<Prefix>[0-9]*)\)*\s+(?<Number>[1-9]{1}[0-9\s-]+)|\(*(?<Prefix>[0-9]*)\)*\s+(?<Number>[0-9\s-]+)|(?<Number>[0-9-]+)", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
        /// <summary>
        /// Shared by every Normalize call. Entries are only added here, never removed.
        /// </summary>
        private static readonly List<PhoneNumber> _phoneNumberCache = new List<PhoneNumber>();
        private static readonly object _phoneNumberCacheLockObject = new object();

        public string InternationalCode
        {
            get;
            set;
        }

        /// <summary>
        /// Looked up again from InternationalCode on every read. It is null when no code was
        /// parsed.
        /// </summary>
        public CountryInfo CountryInfo
        {
            get
            {
                if (!InternationalCode.IsNullOrTrimmedEmpty())
                {
                    return CountryInfo.GetByDailPrefix(InternationalCode);
                }

                return null;
            }
        }

        public string PrefixCode
        {
            get;
            set;
        }

        public string CallingCode
        {
            get;
            set;
        }

        public string Unmodified
        {
            get;
            private set;
        }

        public static PhoneNumber Normalize(string phoneNumber)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "Normalize ->");
                Trace.WriteLine(null,TraceLevel.Verbose, "Number: {0}".FormatPlaceHolders(phoneNumber));

                // The lookup compares raw input text, ignoring case, so the same text always
                // returns the same cached instance. It runs outside the lock that guards the add
                // below.
                PhoneNumber foundPhoneNumber = _phoneNumberCache.Find((phoneInt) =>
                {
                    return String.Equals(phoneInt.Unmodified, phoneNumber, StringComparison.InvariantCultureIgnoreCase);
                });

                if (foundPhoneNumber != null)
                {
                    return foundPhoneNumber;
                }

                // Unmodified always keeps the caller's original text, which ToString falls back on
                // and the EqualsUnmodified methods compare.
                PhoneNumber wrappedNumber = new PhoneNumber() { Unmodified = phoneNumber };

                // Null or blank input is returned without parsing and is not cached.
                if (phoneNumber.IsNullOrTrimmedEmpty())
                {
                    return wrappedNumber;
                }

                // Only numbers without spaces are respaced. After this point the local phoneNumber
                // holds the respaced text, not the original.
                phoneNumber = TryReformatNumber(phoneNumber);

                // The match is not anchored, so it is the first match anywhere in the text. Groups
                // that did not take part report Success false and leave their properties null.
                Match m = AddressRegex.Match(phoneNumber);

                string internationalCode = m.Groups["International"].Value.Trim().Replace(" ", string.Empty);
                Trace.WriteLine(null, TraceLevel.Verbose, "International success: {0}".FormatPlaceHolders(m.Groups["International"].Success));
                Trace.WriteLine(null, TraceLevel.Verbose, "Detected code: {0}".FormatPlaceHolders(internationalCode));

                string prefix = m.Groups["Prefix"].Value.Trim().Replace(" ", string.Empty);
                Trace.WriteLine(null, TraceLevel.Verbose, "Prefix success: {0}".FormatPlaceHolders(m.Groups["Prefix"].Success));
                Trace.WriteLine(null, TraceLevel.Verbose, "Detected code: {0}".FormatPlaceHolders(prefix));

                string number = m.Groups["Number"].Value.Trim().Replace(" ", string.Empty);
                Trace.WriteLine(null, TraceLevel.Verbose, "Number success: {0}".FormatPlaceHolders(m.Groups["Number"].Success));
                Trace.WriteLine(null, TraceLevel.Verbose, "Detected code: {0}".FormatPlaceHolders(number));                

                // The international code and prefix take the raw group values. The number takes
                // its trimmed, space-free copy with dashes removed.
                if (m.Groups["International"].Success)
                {
                    wrappedNumber.InternationalCode = m.Groups["International"].Value;
                }

                if (m.Groups["Prefix"].Success)
                {
                    wrappedNumber.PrefixCode = m.Groups["Prefix"].Value;
                }

                if (m.Groups["Number"].Success)
                {
                    wrappedNumber.CallingCode = number.Replace("-", string.Empty);
                }

                // Contains uses Equals, which compares the three parsed parts. Two different raw
                // strings that parse alike are therefore cached once, under the first one's
                // Unmodified text.
                lock (_phoneNumberCacheLockObject)
                {
                    if (!_phoneNumberCache.Contains(wrappedNumber))
                    {
                        _phoneNumberCache.Add(wrappedNumber);
                    }
                }                

                return wrappedNumber;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "Normalize <-");
            }
        }

        /// <summary>
        /// Prints the parts separated by spaces. An international code is shown with a "+" unless
        /// it already starts with "00". Without a code, prefix and number are both needed;
        /// otherwise the raw text is used, and null raw text becomes "". For example, code "49",
        /// prefix "30" and number "1020" print as "+49 30 1020".
        /// </summary>
        public override string ToString()
        {
            if (!InternationalCode.IsNullOrTrimmedEmpty())
            {
                if (InternationalCode.StartsWith("00"))
                {
                    return string.Format("{0} {1} {2}", InternationalCode, PrefixCode, CallingCode);
                }
                else
                {
                    return string.Format("+{0} {1} {2}", InternationalCode, PrefixCode, CallingCode);
                }
            }
            else
            {
                if (!PrefixCode.IsNullOrTrimmedEmpty() && !CallingCode.IsNullOrTrimmedEmpty())
                {
                    return string.Format("{0} {1}", PrefixCode, CallingCode);
                }
                else
                {
                    return Unmodified ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Compares only the three parsed parts, with ordinal string equality, so Unmodified plays
        /// no part.
        /// </summary>
        public override bool Equals(object phoneNumber)
        {
            if (!(phoneNumber is PhoneNumber))
            {
                return false;
            }

            PhoneNumber p = phoneNumber as PhoneNumber;

            return p.CallingCode == CallingCode && p.PrefixCode == PrefixCode && p.InternationalCode == InternationalCode;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns false when this number has no local part. Leading zeros are removed from both
        /// prefixes before they are compared, so "030" and "30" match. With
        /// ignoreInternationalCodeCheck set, a missing international code on either side counts as
        /// a match.
        /// </summary>
        public bool EqualsNotNull(PhoneNumber phoneNumber, bool ignoreInternationalCodeCheck = false)
        {
            if (CallingCode.IsNullOrTrimmedEmpty())
            {
                return false;
            }

            string oldPrefixCode = PrefixCode;
            string newPrefixCode = phoneNumber.PrefixCode;

            if (oldPrefixCode != null && oldPrefixCode.Contains("0"))
            {
                oldPrefixCode = oldPrefixCode.TrimStart('0');
            }

            if (newPrefixCode != null && newPrefixCode.Contains("0"))
            {
                newPrefixCode = newPrefixCode.TrimStart('0');
            }

            // For example, prefixes "030" and "30" with codes "49" and null match here, but fail
            // in the strict branch below because the codes differ.
            if (ignoreInternationalCodeCheck)
            {
                return phoneNumber.CallingCode == CallingCode && newPrefixCode == oldPrefixCode && (phoneNumber.InternationalCode == InternationalCode || InternationalCode == null || phoneNumber.InternationalCode == null);
            }
            else
            {
                return phoneNumber.CallingCode == CallingCode && newPrefixCode == oldPrefixCode && phoneNumber.InternationalCode == InternationalCode;
            }
        }

        public bool EqualsUnmodified(PhoneNumber numberOrEmail, StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
        {
            if (numberOrEmail == null)
            {
                return false;
            }

            return string.Equals(Unmodified, numberOrEmail.Unmodified, comparison);
        }

        public bool EqualsUnmodifiedTrimmed(PhoneNumber numberOrEmail, StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
        {
            if (numberOrEmail == null)
            {
                return false;
            }

            // Both null counts as equal, and exactly one null counts as unequal. This is decided
            // before any trimming.
            if (Unmodified == null && numberOrEmail.Unmodified == null)
            {
                return true;
            }
            else if (Unmodified == null && numberOrEmail.Unmodified != null)
            {
                return false;
            }
            else if (Unmodified != null && numberOrEmail.Unmodified == null)
            {
                return false;
            }

            // Leading whitespace and zeros and trailing whitespace are removed. For example, "030
            // 1020" and "30 1020" match, but "+49 30 1020" and "+49 3 1020" do not.
            string trimmedFirst = Regex.Replace(Unmodified ?? string.Empty, @"^[\s0]*", string.Empty, RegexOptions.Multiline).TrimEnd().ToLower();
            string trimmedSecond = Regex.Replace(numberOrEmail.Unmodified ?? string.Empty, @"^[\s0]*", string.Empty, RegexOptions.Multiline).TrimEnd().ToLower();
            return string.Equals(trimmedFirst, trimmedSecond, comparison);
        }

        /// <summary>
        /// Turns an unspaced number into "&lt;plus-formatted country prefix&gt; &lt;city code&gt;
        /// &lt;rest&gt;" when its leading digits name a known country. Otherwise the text is
        /// returned as it came.
        /// </summary>
        private static string TryReformatNumber(string phoneNumber)
        {
            if (phoneNumber.Contains(" "))
            {
                return phoneNumber;
            }

            CountryInfo[] allCountries = Countries.GetAll();
            // The slice length follows the number's start: 4 after "00", 2 after a single "0", and
            // 3 otherwise. The same length is then used for the city code as well.
            int searchByLength = 3;

            if (phoneNumber.StartsWith("00"))
            {
                searchByLength = 4;
            }
            else if (phoneNumber.StartsWith("0"))
            {
                searchByLength = 2;
            }

            if (phoneNumber.Length < searchByLength - 1)
            {
                return phoneNumber;
            }

            string internationalPhonePrefix = string.Empty;

            if (phoneNumber.Length >= searchByLength)
            {
                internationalPhonePrefix = phoneNumber.Substring(0, searchByLength);
            }

            CountryInfo foundCountry = Array.Find<CountryInfo>(allCountries, c =>
            {
                return c.InternationalPhonePrefix == internationalPhonePrefix || c.InternationalPhonePrefixPlusFormated == internationalPhonePrefix || c.InternationalPhonePrefixWithoutLeadingZeros == internationalPhonePrefix;
            });

            // The number must be long enough to hold both the prefix and the city code. For
            // example, with length 3 and a country whose plus-formatted prefix is "+49",
            // "+493012345" becomes "+49 301 2345".
            if (foundCountry != null && phoneNumber.Length >= internationalPhonePrefix.Length + searchByLength)
            {
                string cityCode = phoneNumber.Substring(internationalPhonePrefix.Length, searchByLength);
                string phoneIdentifier = phoneNumber.Substring(internationalPhonePrefix.Length + searchByLength, phoneNumber.Length - internationalPhonePrefix.Length - searchByLength);
                phoneNumber = foundCountry.InternationalPhonePrefixPlusFormated + " " + cityCode + " " + phoneIdentifier;
            }

            return phoneNumber;
        }

        /// <summary>
        /// Sorts by the ToString text, with a null other ordered after this instance. Two numbers
        /// printing the same text compare as 0 even when their raw text differs.
        /// </summary>
        public int CompareTo(PhoneNumber other)
        {
            if (other == null)
            {
                return -1;
            }

            return string.Compare(ToString(), other.ToString());
        }
    }
}
