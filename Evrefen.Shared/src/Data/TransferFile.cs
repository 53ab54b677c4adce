/*
 * Describes one file of a multi-file transfer: its path, its number and the total file count, on
 * top of FileTransferBase.
 */
namespace Evrefen.Shared.Data
{
    public class TransferFile : FileTransferBase
    {  
        public string FilePath { get; set; }  

        public int FileNumber { get; set; }

        public int TotalFileCount { get; set; }  
        
        public string FolderName { get; set; }      
     }
}
