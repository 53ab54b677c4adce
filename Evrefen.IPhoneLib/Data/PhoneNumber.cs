using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Evrefen.Common;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IPhoneLib.Data
{
  /// <summary>
  /// Instances are interned by Normalize, so two calls whose parsed parts match hand back the same
  /// object.
  /// </summary>
  [Serializable]
  public class PhoneNumber : IComparable<PhoneNumber>
  {
    private static readonly List<PhoneNumber> _phoneNumberCache;
    private static readonly object _phoneNumberCacheLockObject;
    private static readonly Regex AddressRegex;

    static PhoneNumber()
    {
      _phoneNumberCacheLockObject = new object();
      _phoneNumberCache = new List<PhoneNumber>();
      // The alternatives are tried left to right: spaced forms with a country code (after "00 ",
      // "+" or "00") come first, then "+" or "00" followed by digits, then prefix-number pairs
      // (the number may hold spaces), then a bracketed prefix.
      AddressRegex = new Regex(@"((?<International>[0]{2}\s{1}[0-9]{2,3})\s+(?<Prefix>[0-9]{3,5})\s+(?<Number>[0-9]+)|([\+]{1,2}|[0]{2})(?<International>[0-9]{2,3})\s+(?<Prefix>[0-9]{3,5})\s+(?<Number>[0-9]+))|(([\+]{1,2}|[0]{2})(?<International>[0-9]{2})(?<Prefix>[0-9]{3})(?<Number>[0-9]+)|(?<Prefix>[0-9]{3,5})\s+(?<Number>[0-9\s]+)|([\+]{1,2}|[0]{2})(?<International>[0-9]{2,3})\s+([(]{1})(?<Prefix>[0-9]{3,5})([)]{1})\s+(?<Number>[0-9]+))", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
    }

    /// <summary>
    ///   Normalizes the specified phone number string.
    /// </summary>
    /// <param name="phoneNumber">A phone number to normalize.</param>
    /// <returns>A normalized phone number.</returns>
    public static PhoneNumber Normalize(string phoneNumber)
    {
      try
      {
        Trace.WriteLine(null, TraceLevel.Info, "Normalize ->");
        Trace.WriteLine(null, TraceLevel.Verbose, "Number: {0}".FormatPlaceHolders(phoneNumber));
        var number = new PhoneNumber()
                       {
                         Unmodified = phoneNumber
                       };
        // Null or blank input returns an uncached instance holding only the raw text.
        if (phoneNumber.IsNullOrTrimmedEmpty())
        {
          return number;
        }
        // A failed match leaves every group empty and unsuccessful, so all three parts stay null
        // and caching falls back to the raw text.
        var match = AddressRegex.Match(phoneNumber);
        var codeFromMatch = match.Groups["International"].Value.Trim().Replace(" ", string.Empty);
        Trace.WriteLine(null, TraceLevel.Verbose, "International success: {0}".FormatPlaceHolders(match.Groups["International"].Success));
        Trace.WriteLine(null, TraceLevel.Verbose, "Detected code: {0}".FormatPlaceHolders(codeFromMatch));
        var prefixFromMatch = match.Groups["Prefix"].Value.Trim().Replace(" ", string.Empty);
        Trace.WriteLine(null, TraceLevel.Verbose, "Prefix success: {0}".FormatPlaceHolders(match.Groups["Prefix"].Success));
        Trace.WriteLine(null, TraceLevel.Verbose, "Detected code: {0}".FormatPlaceHolders(prefixFromMatch));
        var numberFromMatch = match.Groups["Number"].Value.Trim().Replace(" ", string.Empty);
        Trace.WriteLine(null, TraceLevel.Verbose, "Number success: {0}".FormatPlaceHolders(match.Groups["Number"].Success));
        Trace.WriteLine(null, TraceLevel.Verbose, "Detected code: {0}".FormatPlaceHolders(numberFromMatch));
        int internationalCode;
        // The same out variable is reused for all three parts; each assignment is guarded by its
        // own TryParse, so a stale value is never written.
        if (match.Groups["International"].Success && int.TryParse(codeFromMatch, out internationalCode))
          number.InternationalCode = internationalCode;
        if (match.Groups["Prefix"].Success && int.TryParse(prefixFromMatch, out internationalCode))
          number.PrefixCode = internationalCode;
        // A number part longer than int allows fails TryParse and leaves CallingCode null.
        if (match.Groups["Number"].Success && int.TryParse(numberFromMatch, out internationalCode))
          number.CallingCode = internationalCode;
        // The cache only grows and is shared across threads; the lookup and the add must stay
        // under one lock, or two threads can each add an equal number.
        lock (_phoneNumberCacheLockObject)
        {
          PhoneNumber cachedPhoneNumber = _phoneNumberCache.Find(phoneInt =>
            {
              // When nothing parsed, numbers are matched on their raw text ignoring case, so two
              // different unparsed strings never collapse into one entry.
              if (phoneInt.InternationalCode == null &&
                  number.InternationalCode == null &&
                  phoneInt.PrefixCode == null &&
                  number.PrefixCode == null &&
                  phoneInt.CallingCode == null &&
                  number.CallingCode == null)
                return string.Equals(phoneInt.Unmodified, number.Unmodified,
                           StringComparison.InvariantCultureIgnoreCase);
              // Otherwise all three parts must match; a null part only matches null, so "+49 170
              // 1234" and "170 1234" stay separate entries.
              if (phoneInt.InternationalCode == number.InternationalCode &&
                  phoneInt.PrefixCode == number.PrefixCode &&
                  phoneInt.CallingCode == number.CallingCode)
                return true;
              return false;
            });
          if (cachedPhoneNumber != null)
            return cachedPhoneNumber;
          _phoneNumberCache.Add(number);
        }
        return number;
      }
      finally
      {
        Trace.WriteLine(null, TraceLevel.Info, "Normalize <-");
      }
    }

    public int? CallingCode { get; set; }

    public int? InternationalCode { get; set; }

    public int? PrefixCode { get; set; }

    public string Unmodified { get; private set; }

    /// <summary>
    ///   Determines whether the specified <paramref name="phoneNumber"/> is equal to the current instance member.
    /// </summary>
    /// <param name="phoneNumber">The <see cref="PhoneNumber"/> object to compare with the current object.</param>
    /// <returns>
    ///   True if the specified <see cref="object"/> is equal to the current <see cref="PhoneNumber"/>;
    ///   otherwise, False.
    /// </returns>
    public override bool Equals(object phoneNumber)
    {
      if (!(phoneNumber is PhoneNumber))
        return false;

      PhoneNumber phoneNumberCmp = phoneNumber as PhoneNumber;

      if (phoneNumberCmp.CallingCode == CallingCode &&
          phoneNumberCmp.PrefixCode == PrefixCode &&
          phoneNumberCmp.InternationalCode == InternationalCode)
        return true;

      return false;
    }

    /// <summary>
    /// Equal instances may report different hash codes, so hash-based collections do not group by
    /// Equals.
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    ///   Determines whether the specified <paramref name="phoneNumber"/> is equal to the current instance member.
    /// </summary>
    /// <param name="phoneNumber">The <see cref="PhoneNumber"/> object to compare with the current object.</param>
    /// <param name="ignoreInternationalCodeCheck">Ignore the international code.</param>
    /// <returns>
    ///   True if the specified <see cref="object"/> is equal to the current <see cref="PhoneNumber"/>;
    ///   otherwise, False.
    /// </returns>
    public bool EqualsNotNull(PhoneNumber phoneNumber, bool ignoreInternationalCodeCheck = false)
    {
      // Returns false whenever this instance has no CallingCode, even when comparing with itself.
      if (CallingCode == null)
        return false;

      // A missing country code on either side counts as a match, but prefix and number must still
      // agree.
      if (ignoreInternationalCodeCheck)
      {
        // The phoneNumber argument is dereferenced without a null check.
        if (phoneNumber.CallingCode == CallingCode &&
            phoneNumber.PrefixCode == PrefixCode &&
            (phoneNumber.InternationalCode == InternationalCode ||
             InternationalCode == null || phoneNumber.InternationalCode == null))
          return true;
        return false;
      }

      if (phoneNumber.CallingCode == CallingCode &&
          phoneNumber.PrefixCode == PrefixCode &&
          phoneNumber.InternationalCode == InternationalCode)
        return true;

      return false;
    }

    /// <summary>
    ///  Determines whether the specified <paramref name="numberOrEmail"/> is equal to the current instance member.
    /// </summary>
    /// <param name="numberOrEmail">The <see cref="PhoneNumber"/> instance to compare to this instance.</param>
    /// <param name="comparison">Specifies the culture, case, and sort rules use for the comparison.</param>
    /// <returns>True if the specified <paramref name="numberOrEmail"/> is equal to the current instance member; otherwise, false.</returns>
    public bool EqualsUnmodified(PhoneNumber numberOrEmail, StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
    {
      if (numberOrEmail == null)
        return false;
      return string.Equals(Unmodified, numberOrEmail.Unmodified, comparison);
    }

    /// <summary>
    ///   Converts this instance to string representation.
    /// </summary>
    /// <returns>A string representation of this instance.</returns>
    public override string ToString()
    {
      // With a country code the output always has three parts, e.g. "+49 170 1234567"; a null
      // prefix leaves an empty gap.
      if (InternationalCode != null)
        return string.Format("+{0} {1} {2}", InternationalCode, PrefixCode, CallingCode);
      if (PrefixCode != null)
        if (CallingCode != null)
          return string.Format("{0} {1}", PrefixCode, CallingCode);
      // Falls back to the raw text when the number did not parse into prefix and number.
      return Unmodified ?? string.Empty;
    }

    #region Implementation of IComparable<in PhoneNumber>

    /// <summary>
    ///   Compares the current instance with another object of the same type and returns an integer that indicates
    ///   whether the current instance precedes, follows, or occurs in the same position in the sort order as the
    ///   other object.
    /// </summary>
    /// <returns>
    ///   A value that indicates the relative order of the objects being compared. The return value has these meanings:
    ///   Value Meaning Less than zero This instance precedes other in the sort order.Zero This instance occurs in the
    ///   same position in the sort order as other.Greater than zero This instance follows other in the sort order.
    /// </returns>
    /// <param name="other">An object to compare with this instance.</param>
    public int CompareTo(PhoneNumber other)
    {
      // A null other sorts after this instance.
      if (other == null)
        return -1;
      // Ordering is by the ToString text, so it is a string order rather than a numeric one.
      return string.Compare(ToString(), other.ToString());
    }

    #endregion
  }
}
