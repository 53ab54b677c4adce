// Stand-in for LumiSoft.Net.Mime.vCard.vCard (LumiSoft.Net is not served): reads the name,
// formatted name, organization and title of each card in a vCard file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumiSoft.Net.Mime.vCard
{
    public partial class vCard
    {
        public Name Name { get; set; }
        public string FormattedName { get; set; }
        public string Organization { get; set; }
        public string Title { get; set; }

        public static List<vCard> ParseMultiple(Stream stream, Encoding charset)
        {
            var cards = new List<vCard>();
            var lines = new List<string>();
            using (var reader = new StreamReader(stream, charset, true, 1024, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Folded lines continue with a space or tab.
                    if (lines.Count > 0 && line.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                        lines[lines.Count - 1] += line.Substring(1);
                    else
                        lines.Add(line);
                }
            }
            vCard card = null;
            foreach (var line in lines)
            {
                var colon = line.IndexOf(':');
                if (colon < 0)
                    continue;
                var name = line.Substring(0, colon).Split(';')[0].Trim().ToUpperInvariant();
                var value = line.Substring(colon + 1).Trim();
                if (name == "BEGIN" && value.Equals("VCARD", StringComparison.OrdinalIgnoreCase))
                    card = new vCard();
                else if (card == null)
                    continue;
                else if (name == "END")
                {
                    cards.Add(card);
                    card = null;
                }
                else if (name == "N")
                    card.Name = Name.Parse(value);
                else if (name == "FN")
                    card.FormattedName = Unescape(value);
                else if (name == "ORG")
                    card.Organization = Unescape(value.Replace(';', ' ').Trim());
                else if (name == "TITLE")
                    card.Title = Unescape(value);
            }
            return cards;
        }

        internal static string Unescape(string value)
        {
            return value.Replace("\\,", ",").Replace("\\;", ";").Replace("\\n", "\n").Replace("\\N", "\n").Replace("\\\\", "\\");
        }
    }

    /// <summary>The N property: last name;first name;additional names;prefix;suffix.</summary>
    public partial class Name
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string AdditionalNames { get; set; }
        public string HonorificPrefix { get; set; }
        public string HonorificSuffix { get; set; }

        internal static Name Parse(string value)
        {
            var parts = value.Split(';');
            Func<int, string> part = i => i < parts.Length ? vCard.Unescape(parts[i]) : string.Empty;
            return new Name { LastName = part(0), FirstName = part(1), AdditionalNames = part(2), HonorificPrefix = part(3), HonorificSuffix = part(4) };
        }
    }
}
