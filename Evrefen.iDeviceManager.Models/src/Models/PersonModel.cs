/*
 * Holds a whole person record as observable properties: the parts of the name and their phonetic
 * forms, work data, a nullable birthday, a note, a picture, and two child arrays of ContactModel
 * and AddressModel entries. Each property reads and writes through GetValue and SetValue of the
 * NotifyPropertyChanged base. Each one is keyed by a literal string that matches the property
 * name, so renaming a property leaves its key unchanged.
 */
namespace Evrefen.iDeviceManager.Models
{
    using System;
    using Evrefen.App;

    public class PersonModel : NotifyPropertyChanged
    {
        /// <summary>
        /// A string id, unlike the nullable uint Id of ContactModel.
        /// </summary>
        public string Id
        {
            get { return GetValue<string>("Id", null); }
            set { SetValue<string>(value, "Id", null); }
        }
    
        public string FirstName
        {
            get { return GetValue<string>("FirstName", null); }
            set { SetValue<string>(value, "FirstName", null); }
        }
        
        public string LastName
        {
            get { return GetValue<string>("LastName", null); }
            set { SetValue<string>(value, "LastName", null); }
        }
        
        public string MiddleName
        {
            get { return GetValue<string>("MiddleName", null); }
            set { SetValue<string>(value, "MiddleName", null); }
        }
        
        public string FirstPhonetic
        {
            get { return GetValue<string>("FirstPhonetic", null); }
            set { SetValue<string>(value, "FirstPhonetic", null); }
        }
        
        public string MiddlePhonetic
        {
            get { return GetValue<string>("MiddlePhonetic", null); }
            set { SetValue<string>(value, "MiddlePhonetic", null); }
        }
        
        public string LastPhonetic
        {
            get { return GetValue<string>("LastPhonetic", null); }
            set { SetValue<string>(value, "LastPhonetic", null); }
        }
        
        public string Organization
        {
            get { return GetValue<string>("Organization", null); }
            set { SetValue<string>(value, "Organization", null); }
        }
        
        public string Department
        {
            get { return GetValue<string>("Department", null); }
            set { SetValue<string>(value, "Department", null); }
        }

        /// <summary>
        /// Nullable, so a missing birthday stays null instead of becoming DateTime.MinValue.
        /// </summary>
        public DateTime? Birthday
        {
            get { return GetValue<DateTime?>("Birthday", default(DateTime?)); }
            set { SetValue<DateTime?>(value, "Birthday", default(DateTime?)); }
        }
        
        public string JobTitle
        {
            get { return GetValue<string>("JobTitle", null); }
            set { SetValue<string>(value, "JobTitle", null); }
        }
        
        public string Nickname
        {
            get { return GetValue<string>("Nickname", null); }
            set { SetValue<string>(value, "Nickname", null); }
        }
        
        public string Title
        {
            get { return GetValue<string>("Title", null); }
            set { SetValue<string>(value, "Title", null); }
        }

        public string DisplayName
        {
            get { return GetValue<string>("DisplayName", null); }
            set { SetValue<string>(value, "DisplayName", null); }
        }

        /// <summary>
        /// This is an array, so adding an entry means assigning a new array. Changing items of the
        /// existing array does not go through this setter.
        /// </summary>
        public ContactModel[] Contacts
        {
            get { return GetValue<ContactModel[]>("Contacts", null); }
            set { SetValue<ContactModel[]>(value, "Contacts", null); }
        }

        public AddressModel[] Addresses
        {
            get { return GetValue<AddressModel[]>("Addresses", null); }
            set { SetValue<AddressModel[]>(value, "Addresses", null); }
        }

        public string Note
        {
            get { return GetValue<string>("Note", null); }
            set { SetValue<string>(value, "Note", null); }
        }

        public ImageModel Image
        {
            get { return GetValue<ImageModel>("Image", null); }
            set { SetValue<ImageModel>(value, "Image", null); }
        }

        public PersonModel()
        {
            this.Contacts = new ContactModel[0];
            this.Addresses = new AddressModel[0];
        }
    }
}
