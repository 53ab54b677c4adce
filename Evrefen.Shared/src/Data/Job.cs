/*
 * Job record built on CommonData; JobFile adds the file's raw bytes.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace Evrefen.Shared.Data
{
    public class JobFile: Job
    {
        public byte[] FileBytes { get; set; }
    }

    public class Job: CommonData, ICloneable
    {       
        public int JobId { get; set; }

        public string FileName { get; set; }

        public string LanguageISOa2 { get; set; }

        public string FolderName { get; set; }

        public override string ToString()
        {
            return $"JobId:{JobId}; FileName:{FileName}; {base.ToString()}";
        }

        public object Clone()
        {
            // MemberwiseClone keeps the runtime type, so cloning a JobFile yields a JobFile. The
            // copy is shallow and shares the FileBytes array with the original.
            return this.MemberwiseClone();
        }
    }
}
