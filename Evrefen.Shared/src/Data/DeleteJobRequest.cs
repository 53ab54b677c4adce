/*
 * Carries an array of job ids along with the device identity inherited from DeviceIdent.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public class DeleteJobRequest : DeviceIdent
    {
        [DataMember]
        public int[] JobIds { get; set; }

        public DeleteJobRequest()
        {

        }
    }
}
