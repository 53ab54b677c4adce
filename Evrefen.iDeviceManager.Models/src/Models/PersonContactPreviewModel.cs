/*
 * Holds a short view of one person: first and last name, main email and phone, a byte service
 * type, a WPF BitmapSource picture, a display size and the path of a vCard file. Every property is
 * kept by the NotifyPropertyChanged base under a literal string key equal to its name. Renaming a
 * property therefore does not rename its key.
 */
namespace Evrefen.iDeviceManager.Models
{
    using System.Windows.Media.Imaging;
    using Evrefen.App;

    public class PersonContactPreviewModel : NotifyPropertyChanged
    {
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
        
        public string PrimaryEmail
        {
            get { return GetValue<string>("PrimaryEmail", null); }
            set { SetValue<string>(value, "PrimaryEmail", null); }
        }
        
        public string PrimaryPhone
        {
            get { return GetValue<string>("PrimaryPhone", null); }
            set { SetValue<string>(value, "PrimaryPhone", null); }
        }

        public byte ContactServiceType
        {
            get { return GetValue<byte>("ContactServiceType", 0); }
            set { SetValue<byte>(value, "ContactServiceType", 0); }
        }

        /// <summary>
        /// This is a WPF bitmap, while PersonModel.Image is an ImageModel, so moving a picture
        /// between the two models needs a conversion.
        /// </summary>
        public BitmapSource Image
        {
            get { return GetValue<BitmapSource>("Image", null); }
            set { SetValue<BitmapSource>(value, "Image", null); }
        }

        public double DisplayHeight
        {
            // The getter passes 96 as its second argument, where the setter passes 0.
            get { return GetValue<double>("DisplayHeight", 96); }
            set { SetValue<double>(value, "DisplayHeight", 0); }
        }

        public double DisplayWidth
        {
            get { return GetValue<double>("DisplayWidth", 96); }
            set { SetValue<double>(value, "DisplayWidth", 0); }
        }

        public string VCardFilePath
        {
            get { return GetValue<string>("VCardFilePath", null); }
            set { SetValue<string>(value, "VCardFilePath", null); }
        }
    }
}
