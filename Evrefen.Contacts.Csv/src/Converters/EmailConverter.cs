/*
 * Reads the e-mail and website columns of the current CSV row, both as labelled Contact entries
 * and as one preview address.
 */
using System.Collections.Generic;
using CsvHelper;
using Evrefen.App;
using Evrefen.Contacts.Csv.Resources;
using Evrefen.Contacts.Resources;

namespace Evrefen.Contacts.Csv.Converters
{
    /// <summary>
    /// As with ContactConverter, the caller chooses the list or the single address by the interface
    /// it casts to.
    /// </summary>
    internal sealed class EmailConverter : IConverter<CsvReader, Contact[]>, IConverter<CsvReader, string>
    {
        Contact[] IConverter<CsvReader, Contact[]>.Convert(CsvReader source)
        {
            var contacts = new List<Contact>();
            // All three e-mail columns get the Home label; the website follows them with its own
            // property and label, so it comes last when present.
            GetContact(source, OlkCsvColumns.Email, PropertyType.Email, LabelType.Home, ref contacts);
            GetContact(source, OlkCsvColumns.Email2, PropertyType.Email, LabelType.Home, ref contacts);
            GetContact(source, OlkCsvColumns.Email3, PropertyType.Email, LabelType.Home, ref contacts);
            GetContact(source, OlkCsvColumns.Website, PropertyType.Homepage, LabelType.Homepage, ref contacts);


            return contacts.ToArray();
        }

        string IConverter<CsvReader, string>.Convert(CsvReader source)
        {
            // Only the e-mail columns count for the preview, never the website. An empty field
            // falls through to the next column.
            return ContactConverter.GetNonEmptyField(source, OlkCsvColumns.Email) ??
                ContactConverter.GetNonEmptyField(source, OlkCsvColumns.Email2) ??
                source.GetField(OlkCsvColumns.Email3);
        }

        /// <summary>
        /// Same rule as in ContactConverter: empty or missing cells are skipped, and the label
        /// falls back to the enum name when no translation is found.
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
