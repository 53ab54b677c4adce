/*
 * Maps rows of the ABMultiValue table to Contact objects, each holding one address value tied to a
 * person through record_id. It classifies each row by combining the Property and private Label
 * columns into a CommunicationType. The static Deserialize methods fetch one row by uid, all rows
 * for a record_id, or the whole table through the manager's serializer. AddressNormalized
 * recomputes a PhoneNumber from Address on each read. Clone and CreateNewFromClone give shallow
 * copies, and the second one drops the primary key.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Util.Common.UI.Forms;
using Evrefen.Util.Core;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Represents a specific communication type (e.g. email, phone number)
    /// and assigns a person item to it.
    /// </summary>
    [Serializable]
    [TableAttribute(TableName = "ABMultiValue")]
    public class Contact : DataBase, ICloneable
    {
        #region Properties

        [MappingFieldAttribute(FieldName = "uid", IsPrimaryKey = true)]
        public int? ID { get; private set; }

        [MappingFieldAttribute(FieldName = "record_id")]
        public int PersonID { get; set; }

        [MappingFieldAttribute]
        public PropertyType Property { get; set; }

        [MappingFieldAttribute]
        public int Identifier { get; set; }

        /// <summary>
        /// Label is private, so callers see it only through CommunicationType; the same numeric
        /// code means different things per Property, e.g. 1 is work for email and for phone.
        /// </summary>
        [MappingFieldAttribute]
        private int Label { get; set; }

        /// <summary>
        /// Depending on a property type and its locator we are able to determine
        /// the communication type the specific contact has.
        /// </summary>
        public CommunicationType CommunicationType
        {
            get
            {
                // Starting from Other means any Label missing from an inner switch, and Email
                // label 2, leaves the result as Other.
                var type = CommunicationType.Other;
                switch (Property)
                {
                    case PropertyType.Email:
                    // Unknown properties share the email label table, so an Unknown row with Label
                    // 1 yields Company_Email.
                    case PropertyType.Unknown:
                        switch (Label)
                        {
                            case 2: // home
                                break;
                            case 1: // work
                                type = CommunicationType.Company_Email;
                                break;
                            case 3:
                                type = CommunicationType.Private_Telephone_1;
                                break;
                            case 7: // Other
                                type = CommunicationType.Other;
                                break;
                        }
                        break;
                    // Example: PhoneFax with Label 8 yields IPhone, labels 1 and 6 both yield
                    // Private_Telefax_1, and label 4 matches no case and stays Other.
                    case PropertyType.PhoneFax:
                        switch (Label)
                        {
                            case 1: // work
                                type = CommunicationType.Private_Telefax_1;
                                break;

                            case 2: // mobile
                                type = CommunicationType.Private_Mobile;
                                break;

                            case 3: // home
                                type = CommunicationType.Private_Telephone_2;
                                break;

                            case 5: // main
                                type = CommunicationType.Private_Telephone_1;
                                break;

                            case 6: // Fax
                                type = CommunicationType.Private_Telefax_1;
                                break;

                            case 7: // Other
                                type = CommunicationType.Other;
                                break;

                            case 8: // iPhone
                                type = CommunicationType.IPhone;
                                break;

                            case 9: // Pager
                                type = CommunicationType.Pager;
                                break;

                            case 10: // CentralOffice
                                type = CommunicationType.CentralOffice;
                                break;
                        }
                        break;

                    // System rows map to System_iTunes whatever their Label.
                    case PropertyType.System:
                        type = CommunicationType.System_iTunes;
                        break;

                    case PropertyType.Website:
                        // Website labels follow their own numbering: 2 is work here, so Label 2
                        // gives Website_Company, while 1 or 3 stay Other.
                        switch (Label)
                        {
                            case 2: // work
                                type = CommunicationType.Website_Company;
                                break;

                            case 4: // home page
                                type = CommunicationType.Website;
                                break;

                            case 5: // other
                                type = CommunicationType.Website_Private;
                                break;
                        }
                        break;
                    default:
                        type = CommunicationType.Other;
                        break;
                }

                return type;
            }
        }

        [MappingFieldAttribute(FieldName = "value")]
        public string Address { get; set; }

        /// <summary>
        /// Normalized again from the current Address on every read; Person.DeserializeBySMSMessage
        /// compares these values with an SMS message's normalized address.
        /// </summary>
        public PhoneNumber AddressNormalized
        {
            get { return PhoneNumber.Normalize(Address); }
        }

        #endregion

        #region Get Functions

        /// <summary>
        /// Private, so code outside this class cannot construct a Contact; the static methods
        /// obtain instances from manager.Serializer.
        /// </summary>
        private Contact(IDataAccess manager)
            : base(manager)
        {
        }

        public static Contact Deserialize(IDataAccess manager, int id)
        {
            // Filters on uid, the column mapped as primary key.
            return manager.Serializer.Deserialize<Contact>(new Filter("uid", id));
        }

        public static Contact[] DeserializeByPersonID(IDataAccess manager, int personID)
        {
            // Returns every row whose record_id equals personID; Person fills its Contacts this
            // way after loading.
            return manager.Serializer.DeserializeArray<Contact>(new Filter("record_id", personID));
        }

        public static Contact[] Deserialize(IDataAccess manager)
        {
            // An empty filter array puts no condition on the query, so all rows of the table are
            // requested.
            return manager.Serializer.DeserializeArray<Contact>(new Filter[0]);
        }

        #endregion

        #region Set Functions

        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the copy keeps the same ID, PersonID and
            // referenced objects.
            return MemberwiseClone();
        }

        public Contact CreateNewFromClone()
        {
            var result = (Contact)Clone();
            // Clearing ID leaves the copy without a uid while PersonID, Property, Label and
            // Address stay as in the source.
            result.ID = null;
            return result;
        }

        #endregion
    }
}
