/*
 * File transfer contracts. A shared base exposes buffer sizes, timeout and text encoding. A client
 * sends one TransferFile to a Communication endpoint and returns a bool. A disposable server hands
 * each FileTransferPartial it produces to a callback and offers Close.
 */
using Evrefen.Shared.Data;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    public interface IFileTransfer
    {
        int HeaderBufferSize { get; }

        int BodyBufferSize { get; }

        TimeSpan Timeout { get; set; }

        Encoding TransferEncoding { get; set; }
    }

    public interface IFileTransferClient: IFileTransfer
    {
        Task<bool> SendAsync(Communication config, TransferFile transferFile, CancellationToken cancellationToken);       
    }

    public interface IFileTransferServer: IFileTransfer, IDisposable
    {     
        Task StartAsync(Communication communication, Action<FileTransferPartial> processor);    

        void Close();
    }
}
