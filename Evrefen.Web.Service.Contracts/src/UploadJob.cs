/*
 * Describes one uploaded item: who sent it, what kind of data it is, which operation to apply,
 * when it was created and in which language. UploadStreamBuilder serializes it with
 * BinaryFormatter.
 */
using System;

namespace Evrefen.Web.Service.Contracts
{
    /// <summary>
    /// BinaryFormatter refuses types without this attribute, so removing it breaks BuildToUpload.
    /// </summary>
    [Serializable()]
    public class UploadJob
    {
        public string UniqueIManagerId { get; set; }
        public int JobId { get; set; }
        public byte DataVersion { get; set; }
        public UploadJobType Type { get; set; }
        public UploadJobOperation Operation { get; set; }
        public DateTime CreateDate { get; set; }
        public string IDMVersion { get; set; }
        public string FileName { get; set; }
        public string LanguageISOa2 { get; set; }

        public UploadJob()
        {
            // New jobs start at data version 1 unless the caller sets another value.
            DataVersion = 1;
        }
    }
}
