/*
 * Abstract base for transfer records. It adds an id, a UTC creation time and a data version to the
 * device and job fields inherited from FileTransferBase.
 */
using System;

namespace Evrefen.Shared.Data
{      
    public abstract class CommonData: FileTransferBase
    {
        public int Id { get; set; }
       
        public DateTime CreateDate { get; set; }

        public byte DataVersion { get; set; }

        protected CommonData()
        {
            // Every derived instance starts at version 2 unless a caller overwrites it.
            DataVersion = 2;
            CreateDate = DateTime.UtcNow;
        }

        public override string ToString()
        {
            return $"Id:{Id}; UniqueIManagerId:{UniqueIManagerId}; Operation:{Operation}; Type:{Type}; CreateDate:{CreateDate}";
        }
    }
}
