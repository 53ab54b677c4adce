// Stand-in for LumiSoft.Net.Mime.vCard (LumiSoft.Net is not served): the further vCard properties Evrefen.Contacts reads
// (uid, nickname, note, role, birthday, photo, addresses, e-mails, phone numbers, URLs) and ParseMultiple(file).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace LumiSoft.Net.Mime.vCard
{
    public partial class vCard
    {
        public string UID { get; set; }
        public string NickName { get; set; }
        public string NoteText { get; set; }
        public string Role { get; set; }
        public DateTime BirthDate { get; set; } = DateTime.MinValue;
        public Image Photo { get; set; }
        public string HomeURL { get; set; }
        public string WorkURL { get; set; }
        public List<DeliveryAddress> Addresses { get; } = new List<DeliveryAddress>();
        public List<EmailAddress> EmailAddresses { get; } = new List<EmailAddress>();
        public List<PhoneNumber> PhoneNumbers { get; } = new List<PhoneNumber>();

        /// <summary>
        /// Reads every card of a vCard file (UTF-8).
        /// </summary>
        public static List<vCard> ParseMultiple(string file)
        {
            List<vCard> cards;
            using (var stream = File.OpenRead(file))
                cards = ParseMultiple(stream, Encoding.UTF8);
            var index = -1;
            foreach (var line in ReadLines(file))
            {
                var colon = line.IndexOf(':');
                if (colon < 0)
                    continue;
                var head = line.Substring(0, colon).Split(';');
                var name = head[0].Trim().ToUpperInvariant();
                var parameters = string.Join(";", head.Skip(1));
                var value = line.Substring(colon + 1).Trim();
                if (name == "BEGIN" && value.Equals("VCARD", StringComparison.OrdinalIgnoreCase))
                {
                    index++;
                    continue;
                }
                if (index < 0 || index >= cards.Count)
                    continue;
                cards[index].ReadItem(name, parameters, value);
            }
            return cards;
        }

        private static IEnumerable<string> ReadLines(string file)
        {
            var lines = new List<string>();
            foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (lines.Count > 0 && line.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                    lines[lines.Count - 1] += line.Substring(1);
                else
                    lines.Add(line);
            }
            return lines;
        }

        private static bool HasType(string parameters, string type)
        {
            return parameters.Split(';', ',', '=').Any(p => p.Trim().Equals(type, StringComparison.OrdinalIgnoreCase));
        }

        private void ReadItem(string name, string parameters, string value)
        {
            switch (name)
            {
                case "UID":
                    UID = Unescape(value);
                    break;
                case "NICKNAME":
                    NickName = Unescape(value);
                    break;
                case "NOTE":
                    NoteText = Unescape(value);
                    break;
                case "ROLE":
                    Role = Unescape(value);
                    break;
                case "BDAY":
                    if (DateTime.TryParseExact(value.Length >= 10 ? value.Substring(0, 10) : value, new[] { "yyyy-MM-dd", "yyyyMMdd" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthDate))
                        BirthDate = birthDate;
                    break;
                case "URL":
                    if (HasType(parameters, "WORK"))
                        WorkURL = Unescape(value);
                    else
                        HomeURL = Unescape(value);
                    break;
                case "PHOTO":
                    if (HasType(parameters, "B") || HasType(parameters, "BASE64"))
                    {
                        try
                        {
                            Photo = Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    break;
                case "ADR":
                    Addresses.Add(DeliveryAddress.Parse(parameters, value));
                    break;
                case "EMAIL":
                    var emailType = EmailAddressType_enum.NotSpecified;
                    if (HasType(parameters, "PREF")) emailType |= EmailAddressType_enum.Preferred;
                    if (HasType(parameters, "INTERNET")) emailType |= EmailAddressType_enum.Internet;
                    if (HasType(parameters, "X400")) emailType |= EmailAddressType_enum.X400;
                    EmailAddresses.Add(new EmailAddress { Email = Unescape(value), EmailType = emailType });
                    break;
                case "TEL":
                    var numberType = PhoneNumberType_enum.NotSpecified;
                    foreach (PhoneNumberType_enum type in Enum.GetValues(typeof(PhoneNumberType_enum)))
                    {
                        var typeName = type == PhoneNumberType_enum.Preferred ? "PREF" : type == PhoneNumberType_enum.Cellular ? "CELL" : type.ToString();
                        if (type != PhoneNumberType_enum.NotSpecified && HasType(parameters, typeName))
                            numberType |= type;
                    }
                    PhoneNumbers.Add(new PhoneNumber { Number = Unescape(value), NumberType = numberType, Item = new Item { ParametersString = parameters } });
                    break;
            }
        }
    }

    public partial class Name
    {
        /// <summary>
        /// LumiSoft's own spelling of the honorific prefix.
        /// </summary>
        public string HonorificPerfix
        {
            get => HonorificPrefix;
            set => HonorificPrefix = value;
        }
    }

    /// <summary>A vCard line's parameters, as written.</summary>
    public class Item
    {
        public string ParametersString { get; set; }
    }

    [Flags]
    public enum DeliveryAddressType_enum
    {
        NotSpecified = 0,
        Preferred = 1,
        Domestic = 2,
        Ineternational = 4,
        Postal = 8,
        Parcel = 16,
        Home = 32,
        Work = 64
    }

    /// <summary>The ADR property: post office;extended;street;locality;region;postal code;country.</summary>
    public class DeliveryAddress
    {
        public DeliveryAddressType_enum AddressType { get; set; }
        public string PostOfficeAddress { get; set; }
        public string ExtendedAddress { get; set; }
        public string Street { get; set; }
        public string Locality { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }

        internal static DeliveryAddress Parse(string parameters, string value)
        {
            var parts = value.Split(';');
            Func<int, string> part = i => i < parts.Length ? vCard.Unescape(parts[i]) : string.Empty;
            var type = DeliveryAddressType_enum.NotSpecified;
            foreach (DeliveryAddressType_enum t in Enum.GetValues(typeof(DeliveryAddressType_enum)))
            {
                var typeName = t == DeliveryAddressType_enum.Preferred ? "PREF" : t == DeliveryAddressType_enum.Domestic ? "DOM" : t == DeliveryAddressType_enum.Ineternational ? "INTL" : t.ToString();
                if (t != DeliveryAddressType_enum.NotSpecified && parameters.Split(';', ',', '=').Any(p => p.Trim().Equals(typeName, StringComparison.OrdinalIgnoreCase)))
                    type |= t;
            }
            return new DeliveryAddress
            {
                AddressType = type,
                PostOfficeAddress = part(0),
                ExtendedAddress = part(1),
                Street = part(2),
                Locality = part(3),
                Region = part(4),
                PostalCode = part(5),
                Country = part(6)
            };
        }
    }

    [Flags]
    public enum EmailAddressType_enum
    {
        NotSpecified = 0,
        Preferred = 1,
        Internet = 2,
        X400 = 4
    }

    public class EmailAddress
    {
        public EmailAddressType_enum EmailType { get; set; }
        public string Email { get; set; }
    }

    [Flags]
    public enum PhoneNumberType_enum
    {
        NotSpecified = 0,
        Preferred = 1,
        Home = 2,
        Msg = 4,
        Work = 8,
        Voice = 16,
        Fax = 32,
        Cellular = 64,
        Video = 128,
        Pager = 256,
        BBS = 512,
        Modem = 1024,
        Car = 2048,
        ISDN = 4096,
        PCS = 8192
    }

    public class PhoneNumber
    {
        public PhoneNumberType_enum NumberType { get; set; }
        public string Number { get; set; }
        public Item Item { get; set; }
    }
}
