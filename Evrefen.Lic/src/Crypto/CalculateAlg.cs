/*
 * Parses the colon-separated string returned by GetEntryAssemblyInfo.AlgorithmFromAssembly into
 * UniCodeKey rules. Each rule holds four byte fields and one operator character. LicenseChecker
 * applies these rules to the characters of a license key. Each segment has the form a<op>b;c<op>d,
 * where <op> is one of ']', '~', '^' or '['.
 */
using System.Collections.Generic;

namespace Evrefen.Lic.Crypto
{
    internal sealed class CalculateAlg
    {
        /// <summary>
        /// Holds the parsed rules and is the same collection instance returned to callers.
        /// </summary>
        private readonly List<UniCodeKey> _unicodeKeys = new List<UniCodeKey>();
        internal IReadOnlyCollection<UniCodeKey> GetAlgorithm()
        {
            string[] oRet;
            var ass = new GetEntryAssemblyInfo();
            var retValue = ass.AlgorithmFromAssembly();
            if (retValue != null)
            {
                oRet = retValue.Split(':');
            }
            else
            {
                // With no rule string, rules parsed by an earlier call are returned. Otherwise an
                // empty array is returned, which LicenseChecker treats as a missing rule set.
                return _unicodeKeys.Count > 0 ? _unicodeKeys : new UniCodeKey[0];
            }

            foreach (var alg in oRet)
            {
                if (alg != null)
                {
                    var uc = new UniCodeKey();
                    retValue = alg.ToString();
                    // The operators are tried in this order, so a segment containing ']' is always
                    // parsed with ']'. Example: "3]7;12]20" gives Field1 3, Field2 7, Field3 12
                    // and Field4 20. These are the text before the first operator, between it and
                    // ';', between ';' and the last operator, and after the last operator.
                    if (retValue.IndexOf(']') != -1)
                    {
                        // Convert.ToByte throws on text that is not a whole number from 0 to 255,
                        // and that exception leaves this method.
                        uc.Field1 = System.Convert.ToByte(retValue.Substring(0, retValue.IndexOf(']')));
                        uc.Operator = ']';
                        uc.Field2 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf(']') + 1, retValue.IndexOf(';') - retValue.IndexOf(']') - 1));
                        uc.Field3 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf(';') + 1, retValue.LastIndexOf(']') - retValue.IndexOf(';') - 1));
                        uc.Field4 = System.Convert.ToByte(retValue.Substring(retValue.LastIndexOf(']') + 1, retValue.Length - retValue.LastIndexOf(']') - 1));
                    }
                    else if (retValue.IndexOf('~') != -1)
                    {
                        uc.Field1 = System.Convert.ToByte(retValue.Substring(0, retValue.IndexOf('~')));
                        uc.Operator = '~';
                        uc.Field2 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf('~') + 1, retValue.IndexOf(';') - retValue.IndexOf('~') - 1));
                        uc.Field3 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf(';') + 1, retValue.LastIndexOf('~') - retValue.IndexOf(';') - 1));
                        uc.Field4 = System.Convert.ToByte(retValue.Substring(retValue.LastIndexOf('~') + 1, retValue.Length - retValue.LastIndexOf('~') - 1));
                    }
                    else if (retValue.IndexOf('^') != -1)
                    {
                        uc.Field1 = System.Convert.ToByte(retValue.Substring(0, retValue.IndexOf('^')));
                        uc.Operator = '^';
                        uc.Field2 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf('^') + 1, retValue.IndexOf(';') - retValue.IndexOf('^') - 1));
                        uc.Field3 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf(';') + 1, retValue.LastIndexOf('^') - retValue.IndexOf(';') - 1));
                        uc.Field4 = System.Convert.ToByte(retValue.Substring(retValue.LastIndexOf('^') + 1, retValue.Length - retValue.LastIndexOf('^') - 1));
                    }
                    else if (retValue.IndexOf('[') != -1)
                    {
                        uc.Field1 = System.Convert.ToByte(retValue.Substring(0, retValue.IndexOf('[')));
                        uc.Operator = '[';
                        uc.Field2 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf('[') + 1, retValue.IndexOf(';') - retValue.IndexOf('[') - 1));
                        uc.Field3 = System.Convert.ToByte(retValue.Substring(retValue.IndexOf(';') + 1, retValue.LastIndexOf('[') - retValue.IndexOf(';') - 1));
                        uc.Field4 = System.Convert.ToByte(retValue.Substring(retValue.LastIndexOf('[') + 1, retValue.Length - retValue.LastIndexOf('[') - 1));
                    }
                    // A segment with none of the four operators is still added, with default
                    // fields and a default operator.
                    _unicodeKeys.Add(uc);
                }
            }
            return _unicodeKeys;
        }
    }
}
