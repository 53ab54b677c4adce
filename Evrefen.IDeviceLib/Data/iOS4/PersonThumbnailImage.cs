/*
 * Holds one contact thumbnail row of the ABThumbnailImage table: the record id it belongs to, a
 * format code and the picture stored as JPEG bytes. The public constructor and SetImage scale a
 * source image to the size that the format selects, then encode it through the private Image
 * setter. The Image getter decodes the stored bytes back into a picture. Rows are loaded per
 * person with DeserializeAll, and saved or removed by handing the object to the manager's
 * serializer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using TableAttribute = Evrefen.Serialization.Attributes.TableAttribute;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [TableAttribute(TableName = "ABThumbnailImage")]
    internal class PersonThumbnailImage : DataBase, IPersonImage, ISerialize, IDestroy
    {
        
        // Fields
        // ================================

        static readonly Size Image_320x320 = new Size(320, 320);
        static readonly Size Image_320x480 = new Size(320, 480);        
        static readonly Size Image_Format4 = new Size(0,0);

        // Properties
        // ================================
        [MappingField(FieldName = "ROWID", IsIdentity = true, IsPrimaryKey = true)]
        internal uint? Id { get; private set; }

        [MappingField(FieldName = "record_id")]
        public uint? PersonId { get; private set; }

        [MappingField]
        internal ThumbnailImageFormat Format { get; private set; }        

        /// <summary>
        /// Gives the size for the stored format without decoding Data; any format other than the
        /// two 320-wide ones yields an empty 0x0 size.
        /// </summary>
        internal Size ImageSize
        {
            get
            {
                switch (this.Format)
                {
                    case ThumbnailImageFormat.Width320_Height320:
                        return (Image_320x320);

                    case ThumbnailImageFormat.Width320_Height480:                    
                        return (Image_320x480);

                    default:
                        return (Image_Format4);
                }
            }
        }
        

        /// <summary>
        /// Raw picture bytes mapped to the Data column; the property is private, so callers go
        /// through Image or SetImage.
        /// </summary>
        [MappingField]
        byte[] Data
        {
            get;
            set;
        }

        public Image Image
        {
            get
            {
                // Each read decodes Data into a new Image object; missing or zero-length bytes
                // give null instead of an exception from the decoder.
                if (this.Data == null || this.Data.Length == 0)
                {
                    return (null);
                }

                return (Image.FromStream(new MemoryStream(this.Data)));
            }
            private set
            {
                // Null clears Data; otherwise the picture is re-encoded as JPEG whatever its
                // source format was, so stored bytes are JPEG data.
                if (value == null)
                {
                    this.Data = null;
                    return;
                }

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    value.Save(memoryStream, ImageFormat.Jpeg);
                    this.Data = memoryStream.ToArray();
                }
            }
        }

        // Constructors
        // ================================
        private PersonThumbnailImage(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        internal PersonThumbnailImage(IDataAccess dataAccess,
                                      UInt32 personId,
                                      Image originalImage,
                                      ThumbnailImageFormat format) : this(dataAccess)
        {
            // A person id of zero is rejected, and a null source image is rejected before any
            // scaling happens.
            if (personId == 0)
            {
                throw new ArgumentOutOfRangeException("personId", "The personId must be greater than 0.");
            }

            if (originalImage == null)
            {
                throw new ArgumentNullException("originalImage");
            }

            this.PersonId = personId;
            this.Format = format;
            // For example Width320_Height480 scales the source to 320x480, and any other format
            // value falls through to a 100x100 thumbnail; GetThumbnailImage stretches to exactly
            // these dimensions without keeping the aspect ratio.
            switch (format)
            {
                case ThumbnailImageFormat.Width320_Height320:
                    this.Image = originalImage.GetThumbnailImage(320, 320, null, IntPtr.Zero);
                    break;

                case ThumbnailImageFormat.Width320_Height480:
                    this.Image = originalImage.GetThumbnailImage(320, 480, null, IntPtr.Zero);
                    break;

                default:
                    this.Image = originalImage.GetThumbnailImage(100, 100, null, IntPtr.Zero);
                    break;
            }
        }

        // Static Methods
        // ================================
        internal static PersonThumbnailImage[] DeserializeAll(IDataAccess dataAccess, uint personId)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }

            // Returns every thumbnail row whose record_id equals the given id.
            return (dataAccess.Serializer.DeserializeArray<PersonThumbnailImage>(
                                            new Filter("record_id", personId)));
        }

        internal static PersonThumbnailImage[] DeserializeAll(IDataAccess dataAccess, IPerson person)
        {
            if (person == null)
            {
                throw new ArgumentNullException("person");
            }

            // A person whose ID is null is looked up as record_id 0.
            return (DeserializeAll(dataAccess, person.ID.GetValueOrDefault()));
        }

        // Methods
        // ================================
        internal void SetImage(Image originalImage)
        {
            // Null clears the stored bytes; otherwise the source is rescaled with the format fixed
            // at construction, so this method never changes Format.
            if (originalImage == null)
            {
                this.Image = null;
                return;
            }

            switch (this.Format)
            {
                case ThumbnailImageFormat.Width320_Height320:
                    this.Image = originalImage.GetThumbnailImage(320, 320, null, IntPtr.Zero);
                    break;

                case ThumbnailImageFormat.Width320_Height480:
                    this.Image = originalImage.GetThumbnailImage(320, 480, null, IntPtr.Zero);
                    break;

                default:
                    this.Image = originalImage.GetThumbnailImage(100, 100, null, IntPtr.Zero);
                    break;
            }
        }

        /// <summary>
        /// Both methods pass the whole object to the manager's serializer, which writes or deletes
        /// the mapped row.
        /// </summary>
        public void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }
        
        public void Destroy()
        {
            this.Manager.Serializer.Destroy(this);
        }
    }
}
