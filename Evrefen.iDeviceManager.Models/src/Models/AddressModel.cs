/*
 * Holds one postal address as observable properties. Each getter and setter goes through GetValue
 * and SetValue of the NotifyPropertyChanged base, keyed by a literal string equal to the property
 * name, with null as the second argument. PersonModel keeps these objects in its Addresses array.
 */
namespace Evrefen.iDeviceManager.Models
{
    using Evrefen.App;

    public class AddressModel : NotifyPropertyChanged
    {
        public string Street
        {
            get { return GetValue<string>("Street", null); }
            set { SetValue<string>(value, "Street", null); }
        }
    
        public string[] AdditionalStreetNames
        {
            get { return GetValue<string[]>("AdditionalStreetNames", null); }
            set { SetValue<string[]>(value, "AdditionalStreetNames", null); }
        }
    
        public string Postalcode
        {
            get { return GetValue<string>("Postalcode", null); }
            set { SetValue<string>(value, "Postalcode", null); }
        }
    
        public string City
        {
            get { return GetValue<string>("City", null); }
            set { SetValue<string>(value, "City", null); }
        }
    
        public string Country
        {
            get { return GetValue<string>("Country", null); }
            set { SetValue<string>(value, "Country", null); }
        }
    
        public string CountryCode
        {
            get { return GetValue<string>("CountryCode", null); }
            set { SetValue<string>(value, "CountryCode", null); }
        }
    
        public string Label
        {
            get { return GetValue<string>("Label", null); }
            set { SetValue<string>(value, "Label", null); }
        }

        public AddressModel()
        {
            // Starts the extra street names as an empty array instead of leaving the null
            // fallback, so a new address can be looped over without a null check.
            this.AdditionalStreetNames = new string[0];
        }
    }
}
