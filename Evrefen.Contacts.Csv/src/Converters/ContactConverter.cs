/*
 * Reads the phone and fax columns of the current CSV row in two ways: as a list of labelled
 * Contact entries, one per non-empty cell, and as a single preview number picked by a fixed
 * priority. GetNonEmptyField is also used by EmailConverter and PersonConverter, so that an empty
 * cell falls through to the next candidate.
 */
using System.Collections.Generic;
using CsvHelper;
using Evrefen.App;
using Evrefen.Contacts.Csv.Resources;
using Evrefen.Contacts.Resources;

namespace Evrefen.Contacts.Csv.Converters
{
    /// <summary>
    /// Both interfaces are implemented explicitly, so callers pick the list or the preview number
    /// by the interface type they cast to, as PersonConverter does.
    /// </summary>
    internal sealed class ContactConverter : IConverter<CsvReader, Contact[]>, IConverter<CsvReader, string>
    {
        Contact[] IConverter<CsvReader, Contact[]>.Convert(CsvReader source)
        {
            var values = new List<Contact>();

            // The call order is the order of the result. Each non-empty cell gives its own entry,
            // so a number present in two columns appears twice. Faxes and the pager are stored
            // with the phone property and told apart only by label, while OtherFax and the
            // assistant share the Other label.
            GetContact(source, OlkCsvColumns.MobilePhone, PropertyType.Phone, LabelType.Mobile, ref values);
            GetContact(source, OlkCsvColumns.MobilePhone2, PropertyType.Phone, LabelType.Mobile, ref values);
            GetContact(source, OlkCsvColumns.MainPhone, PropertyType.Phone, LabelType.Home, ref values);
            GetContact(source, OlkCsvColumns.MainPhone2, PropertyType.Phone, LabelType.Home, ref values);
            GetContact(source, OlkCsvColumns.PrivatePhone, PropertyType.Phone, LabelType.Home, ref values);
            GetContact(source, OlkCsvColumns.PrivatePhone2, PropertyType.Phone, LabelType.Home, ref values);
            GetContact(source, OlkCsvColumns.PrivateFax, PropertyType.Phone, LabelType.HomeFax, ref values);
            GetContact(source, OlkCsvColumns.BusinessPhone, PropertyType.Phone, LabelType.Work, ref values);
            GetContact(source, OlkCsvColumns.BusinessPhone2, PropertyType.Phone, LabelType.Work, ref values);
            GetContact(source, OlkCsvColumns.CompanyPhone, PropertyType.Phone, LabelType.Main, ref values);
            GetContact(source, OlkCsvColumns.BusinessFax, PropertyType.Phone, LabelType.WorkFax, ref values);
            GetContact(source, OlkCsvColumns.OtherPhone, PropertyType.Phone, LabelType.Other, ref values);
            GetContact(source, OlkCsvColumns.OtherFax, PropertyType.Phone, LabelType.Other, ref values);
            GetContact(source, OlkCsvColumns.PhoneAssistent, PropertyType.Phone, LabelType.Other, ref values);
            GetContact(source, OlkCsvColumns.Pager, PropertyType.Phone, LabelType.Page, ref values);

            return values.ToArray();
        }

        string IConverter<CsvReader, string>.Convert(CsvReader source)
        {
            // Empty cells count as missing, so the chain moves on to the next column; only the
            // last column is returned as read. This priority differs from the list above:
            // CompanyPhone comes before BusinessPhone, and MobilePhone2 and MainPhone2 are not
            // consulted.
            return GetNonEmptyField(source, OlkCsvColumns.MobilePhone) ??
                GetNonEmptyField(source, OlkCsvColumns.MainPhone) ??
                GetNonEmptyField(source, OlkCsvColumns.PrivatePhone) ??
                GetNonEmptyField(source, OlkCsvColumns.PrivatePhone2) ??
                GetNonEmptyField(source, OlkCsvColumns.CompanyPhone) ??
                GetNonEmptyField(source, OlkCsvColumns.BusinessPhone) ??
                GetNonEmptyField(source, OlkCsvColumns.BusinessPhone2) ??
                GetNonEmptyField(source, OlkCsvColumns.BusinessFax) ??
                GetNonEmptyField(source, OlkCsvColumns.PhoneAssistent) ??
                GetNonEmptyField(source, OlkCsvColumns.OtherPhone) ??
                GetNonEmptyField(source, OlkCsvColumns.OtherFax) ??
                source.GetField(OlkCsvColumns.Pager);
        }

        /// <summary>
        /// The cell of the column, or null when it is missing or empty.
        /// </summary>
        internal static string GetNonEmptyField(CsvReader source, string column)
        {
            // A column missing from the header gives null here, given the no-op MissingFieldFound
            // set by the repository; both null and empty map to null so the ?? chains can skip
            // them.
            var value = source.GetField(column);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Adds nothing for a missing or empty cell. Otherwise it stores the raw cell text, the
        /// property as its integer value, and the label translated from the enum name, or the enum
        /// name itself when the resources have no text.
        /// </summary>
        private static void GetContact(CsvReader source, string column, PropertyType property, LabelType label, ref List<Contact> contacts)
        {
            var value = source.GetField(column);
            if (string.IsNullOrEmpty(value))
                return;

            var labelRes = LabelTypeTranslations.ResourceManager.GetString(label.ToString());
            if (string.IsNullOrEmpty(labelRes))
                labelRes = label.ToString();

            contacts.Add(new Contact
            {
                Address = value,
                Property = (int)property,
                Label = labelRes
            });
        }
    }
}
