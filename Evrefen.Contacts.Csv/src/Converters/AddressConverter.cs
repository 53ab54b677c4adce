/*
 * Turns the current CSV row into up to three labelled addresses (home, work and other), each read
 * from its own group of four columns.
 */
using System.Collections.Generic;
using CsvHelper;
using Evrefen.App;
using Evrefen.Contacts.Csv.Resources;
using Evrefen.Contacts.Resources;

namespace Evrefen.Contacts.Csv.Converters
{
    internal sealed class AddressConverter: IConverter<CsvReader, Address[]>
    {
        Address[] IConverter<CsvReader, Address[]>.Convert(CsvReader source)
        {
            var addresses = new List<Address>();
            // The call order fixes the array order: home, then work, then other; a group with no
            // street and no city is left out, so the array can be empty.
            GetAddress(source,
                columns: new string[] { OlkCsvColumns.PrivateAddressStreet,
                OlkCsvColumns.PrivateAddressCity,
                OlkCsvColumns.PrivateAddressCountry,
                OlkCsvColumns.PrivateAddressPostalCode },
                label: LabelType.Home,
                addresses);

            GetAddress(source,
                columns: new string[] { OlkCsvColumns.BusinessAddressStreet,
                OlkCsvColumns.BusinessAddressCity,
                OlkCsvColumns.BusinessAddressCountry,
                OlkCsvColumns.BusinessAddressPostalCode },
                label: LabelType.Work,
                addresses);

            GetAddress(source,
                columns: new string[] { OlkCsvColumns.OtherAddressStreet,
                OlkCsvColumns.OtherAddressCity,
                OlkCsvColumns.OtherAddressCountry,
                OlkCsvColumns.OtherAddressPostalCode },
                label: LabelType.Other,
                addresses);

            return addresses.ToArray();
        }

        /// <summary>
        /// Columns must be given as street, city, country, postal code. The address is kept when
        /// street or city has text; a row with only a postal code and country adds nothing.
        /// </summary>
        private static void GetAddress(CsvReader csv, string[] columns, LabelType label, List<Address> addresses)
        {
            var street = csv.GetField(columns[0]);
            var city = csv.GetField(columns[1]);

            if (string.IsNullOrEmpty(street) && string.IsNullOrEmpty(city))
                return;

            // The label is looked up in the translation resources under the enum name, falling
            // back to that name when no text is found.
            var labelRes = LabelTypeTranslations.ResourceManager.GetString(label.ToString());
            if (string.IsNullOrEmpty(labelRes))
                labelRes = label.ToString();

            addresses.Add(new Address
            {
                Street = csv.GetField(columns[0]),
                City = csv.GetField(columns[1]),
                Country = csv.GetField(columns[2]),
                Postalcode = csv.GetField(columns[3]),
                Label = labelRes
            });
        }
    }
}
