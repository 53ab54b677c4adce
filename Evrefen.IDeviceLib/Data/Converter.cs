/*
 * Converts device address-book data into the shared data types: a person with their contacts,
 * addresses, birthday and photo, and a file name into a media type. ToPerson builds the shared
 * person in one object initializer, uses ToBirthday for the stored date text, and then attaches a
 * JPEG copy of the photo when there is one. TryGetMediaType stands alone and looks only at the
 * file extension.
 */
using System.Drawing;
using System.IO;
using System.Linq;

using Evrefen.IDeviceLib.Data.iOS4;
using Evrefen.Shared.Data;

using Image = Evrefen.Shared.Data.Image;
using MediaType = Evrefen.Shared.Data.MediaType;
using Person = Evrefen.Shared.Data.Person;

namespace Evrefen.IDeviceLib.Data
{
    public static class Converter
    {
        /// <summary>
        /// Returns null for a null person. Contact labels that are missing default to
        /// "_$!&lt;Home&gt;!$_" and the label type to "home".
        /// </summary>
        public static Person ToPerson(IPerson person)
        {
            if (person == null)
                return null;

            // Each contact's Property enum is stored as its int value. A contact with no
            // ContactType gets a null LabelNr and the default label and type. Each address takes
            // its label from its linked contact's type, so an address with no contact or no type
            // also gets the home label. AdditionalStreetNames is copied into a new array.
            Person sharedPerson = new Person()
                           {
                               Birthday = ToBirthday(person.Birthday),
                               Department = person.Department,
                               DisplayName = person.DisplayName,
                               FirstName = person.FirstName,
                               FirstPhonetic = person.FirstPhonetic,
                               ID = person.ID,
                               JobTitle = person.JobTitle,
                               LastName = person.LastName,
                               LastPhonetic = person.LastPhonetic,
                               MiddleName = person.MiddleName,
                               MiddlePhonetic = person.MiddlePhonetic,
                               Nickname = person.Nickname,
                               Note = person.Note,
                               Organization = person.Organization,
                               Suffix = person.Suffix,
                               Title = person.Title,
                               Contacts = person.Contacts.Select(contact => new Shared.Data.Contact
                            		{
                            			Address = contact.Address,
						                ID = contact.ID,
						                Identifier = contact.Identifier,
						                PersonID = contact.PersonID,
						                Property = (int)contact.Property,
						                LabelNr = contact.ContactType?.LabelNr,
						                Label = contact.ContactType?.LabelOriginal ?? "_$!<Home>!$_",
						                LabelType = contact.ContactType?.LabelType.ToString() ?? "home"
                            		}).ToArray(),
                               Addresses = person.GetAddresses()
                                                 .Select(address => new Shared.Data.Address
                                                                    {
                                                                        AdditionalStreetNames = address.AdditionalStreetNames.ToArray(),
                                                                        City = address.City,
                                                                        ContactId = address.ContactId,
                                                                        Country = address.Country,
                                                                        CountryCode = address.CountryCode,
                                                                        Postalcode = address.Postalcode,
                                                                        Street = address.Street,
                                                                        Label = address.Contact?.ContactType?.LabelOriginal ?? "_$!<Home>!$_"
                                                                    }).ToArray()
                           };

            // Only a PersonImage carries an image; any other result leaves Image unset. The image
            // is always re-encoded as JPEG.
            var img = person.GetPersonImage() as PersonImage;
            if (img != null)
            {
                // ToArray copies the stream's bytes, so Data keeps its own array after the stream
                // is disposed.
                using (var ms = new MemoryStream())
                {
                    // The image is encoded as JPEG whatever its source format, so PNG or other
                    // photos lose their format and any transparency.
                    img.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    sharedPerson.Image = new Image(){Data = ms.ToArray()};
                }
            }
            
            return sharedPerson;       
        }

        /// <summary>
        /// The address book keeps the birthday as text: seconds since 1 Jan 2001.
        /// </summary>
        private static System.DateTime? ToBirthday(string birthday)
        {
            double seconds;
            // The invariant culture makes "." the decimal separator on any machine locale. Float
            // style allows a sign, a decimal point, an exponent and surrounding whitespace, but
            // not thousands separators. A null, empty or non-numeric birthday fails here and gives
            // no date.
            if (!double.TryParse(birthday, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                return null;
            // The parsed seconds pass through Helpers.FixFromUnixDateTime before FromUnixDateTime
            // turns them into a DateTime.
            return System.ExtensionMethods.FromUnixDateTime(Helpers.FixFromUnixDateTime(seconds));
        }

        /// <summary>
        /// Matching is case-insensitive, for example "IMG.HEIC" gives JPG. Returns false with type
        /// null when the extension is missing or unknown.
        /// </summary>
        public static bool TryGetMediaType(string sourceFile, out Shared.Data.MediaType? type)
        {
            // Type is cleared first, so every path that returns false leaves it null.
            type = null;
            // GetExtension includes the leading dot and returns null only for a null path. A name
            // with no extension gives an empty string, which falls to the default case.
            var extension = Path.GetExtension(sourceFile);
            if (extension == null)
                return false;

            // For example, "clip.MOV" gives ".MOV", which lowers to ".mov" and maps to Mov. An
            // extension such as ".jpeg" is not listed, so it is reported as unknown.
            switch (extension.ToLower())
            {
                case ".png":
                    type = Shared.Data.MediaType.Png;
                    break;
                case ".gif":
                    type = Shared.Data.MediaType.Gif;
                    break;
                case ".mov":
                    type = Shared.Data.MediaType.Mov;
                    break;
                case ".mp4":
                    type = Shared.Data.MediaType.MP4;
                    break;
                // HEIF and HEIC files are reported as JPG, and HEVC files as MP4.
                case ".jpg":
                case ".heif":
                case ".heic":
                    type = Shared.Data.MediaType.Jpeg;
                    break;
                case ".hevc":
                    type = Shared.Data.MediaType.MP4;
                    break;
                // Unknown extensions return here with type still null.
                default:
                    return false;
            }
            
            return true;
        }
    }
}
