/*
 * Serializable job description that adds to the inherited device id the job number, its kind, its
 * operation, a send date, a version string and the device culture. Every constructed instance
 * starts with DataVersion 1, and the string overload also rejects a null or empty device id before
 * storing it.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class Job : DeviceIdent
    {
        [DataMember(IsRequired = true)]
        public int JobID { get; set; }
                
        [DataMember(IsRequired = true)]
        public byte DataVersion { get; set; }

        [DataMember(IsRequired = true)]
        public JobType Type { get; set; }

        [DataMember(IsRequired = true)]
        public JobOperation Operation { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime SendDate { get; set; }

        [DataMember]
        public string IDMVersionString { get; set; }

        [DataMember]
        public CultureInfo DeviceCulture { get; set; }


        /// <summary>
        /// DataContractSerializer does not run constructors, so this default of 1 applies only to
        /// jobs built in code.
        /// </summary>
        public Job()
        {
            DataVersion = 1;
        }

        public Job(string uniqueIManagerId)
            : this()
        {
            if (uniqueIManagerId == null)
                throw new ArgumentNullException("uniqueIManagerId");
            
            if (uniqueIManagerId.Length == 0)
                throw new ArgumentException("The 'uniqueIManagerId' can not has a length of 0.");

            UniqueIManagerId = uniqueIManagerId;
        }
    }
}
