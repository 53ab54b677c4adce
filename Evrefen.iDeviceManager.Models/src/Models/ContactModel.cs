/*
 * Holds one contact entry, of the kind kept in PersonModel.Contacts, as observable properties. The
 * NotifyPropertyChanged base stores each value under a literal string key equal to the property
 * name.
 */
namespace Evrefen.iDeviceManager.Models
{
    using Evrefen.App;

    public class ContactModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Nullable, so an entry that has no id is told apart from an entry whose id is 0.
        /// </summary>
        public uint? Id
        {
            get { return GetValue<uint?>("Id", default(uint?)); }
            set { SetValue<uint?>(value, "Id", default(uint?)); }
        }

        public string PersonId
        {
            get { return GetValue<string>("PersonId", null); }
            set { SetValue<string>(value, "PersonId", null); }
        }

        public int Property
        {
            get { return GetValue<int>("Property", 0); }
            set { SetValue<int>(value, "Property", 0); }
        }

        public string Address
        {
            get { return GetValue<string>("Address", null); }
            set { SetValue<string>(value, "Address", null); }
        }

        public string Label
        {
            get { return GetValue<string>("Label", null); }
            set { SetValue<string>(value, "Label", null); }
        }
    }
}
