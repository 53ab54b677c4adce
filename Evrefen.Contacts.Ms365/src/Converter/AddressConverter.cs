/*
 * Turns a Microsoft Graph PhysicalAddress into the app's Address, copying city, country, postal
 * code and street. The address gets the translated Home label, falling back to the enum name when
 * no translation exists. Any AdditionalData values become AdditionalStreetNames.
 */
using Evrefen.App;
using System.Linq;
using Evrefen.Contacts.Resources;
using Microsoft.Graph;

namespace Evrefen.Contacts.Ms365.Converter
{
    internal sealed class AddressConverter : IConverter<PhysicalAddress, Address>
    {
        /// <inheritdoc />
        Address IConverter<PhysicalAddress, Address>.Convert(PhysicalAddress source)
        {
            if (source is null)
            {
                return null;
            }
            
            var label = LabelTypeTranslations.ResourceManager.GetString(LabelType.Home.ToString());
            if (string.IsNullOrEmpty(label))
            {
                label = LabelType.Home.ToString();
            }
            
            var result = new Address()
                         {
                             City     = source.City,
                             Country  = source.CountryOrRegion,
                             Postalcode = source.PostalCode,
                             Street = source.Street,
                             Label = label
                         };

            if (source.AdditionalData != null)
            {
                // Cast<string> requires every value to be a string, and any other value type makes
                // it throw InvalidCastException.
                result.AdditionalStreetNames = source.AdditionalData.Values.Cast<string>().ToArray();
            }

            return result;
        }
    }
}
