/*
 * Sends a list of files over Wifi to a paired app, one at a time, through a socket client.
 * SendFilesAsync first checks that the frame's handshake engine knows the app's IP address. It
 * then awaits SendFileAsync for each file in turn, so files go out strictly in order.
 * SendFileAsync builds a TransferFile from the frame's culture, data version and device id, plus a
 * type picked from the file extension. It raises Uploading before the send and Uploaded after it,
 * delivering each event to each handler separately.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;
using Trace = Evrefen.Common.Trace;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using Evrefen.IDeviceLib;

namespace Evrefen.IDeviceManager.DataTransfer
{
    /// <summary>
    ///     Send files to mobile phone over Wifi
    /// </summary>
    public class FileTransfer
    {
        /// <summary>
        /// Shared source of the handshake engine, culture, data version and device used for every
        /// transfer; it is only read and never replaced.
        /// </summary>
        private readonly Frame _frame;

        /// <summary>
        ///     Occurs when a file will be sent to the app.
        /// </summary>
        public event EventHandler<TransferFile> Uploading;

        /// <summary>
        ///     Occurs when a file was sent to the app.
        /// </summary>
        public event EventHandler<TransferFile> Uploaded;

        /// <summary>
        ///     Initializes a new instance of the <see cref="FileTransfer" /> class.
        /// </summary>
        /// <param name="frame"></param>
        public FileTransfer(Frame frame)
        {
            _frame = frame;
        }

        /// <summary>
        ///     Raises the event <see cref="Uploading" />.
        /// </summary>
        /// <param name="e">Instance with event parameters <see cref="TransferFile" />.</param>
        protected virtual void OnUploading(TransferFile e)
        {
            // The delegate is copied to a local first, so a handler unsubscribing on another
            // thread cannot null it between the check and the loop.
            var sendHandler = Uploading;
            if (null != sendHandler)
                foreach (EventHandler<TransferFile> item in sendHandler.GetInvocationList())
                    try
                    {
                        // A handler whose target needs marshalling, such as a UI control, is
                        // invoked synchronously on that target's thread. Any other handler runs on
                        // the current thread.
                        var sync = item.Target as ISynchronizeInvoke;
                        if (null != sync && sync.InvokeRequired)
                            sync.Invoke(item, new object[]
                            {
                                this,
                                e
                            });
                        else
                            item(this, e);
                    }
                    catch (Exception ex)
                    {
                        // Each handler's exception is logged and swallowed, so one failing
                        // subscriber neither stops later handlers nor aborts the upload.
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
        }

        /// <summary>
        ///     Raises the event <see cref="Uploaded" />.
        /// </summary>
        /// <param name="e">Instance with event parameters <see cref="TransferFile" />.</param>
        protected virtual void OnUploaded(TransferFile e)
        {
            var sendHandler = Uploaded;
            if (null != sendHandler)
                foreach (EventHandler<TransferFile> item in sendHandler.GetInvocationList())
                    try
                    {
                        var sync = item.Target as ISynchronizeInvoke;
                        if (null != sync && sync.InvokeRequired)
                            sync.Invoke(item, new object[]
                            {
                                this,
                                e
                            });
                        else
                            item(this, e);
                    }
                    catch (Exception ex)
                    {
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
        }

        /// <summary>
        ///     Send file to lima app asynchronous.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <returns></returns>
        /// <exception cref="ConnectionFailedException">The App is not paired or unknown device address.</exception>
        public async Task<bool> SendFilesAsync(IEnumerable<string> files)
        {
            try
            {
                // The null check is placed inside the try, so this exception is also logged by the
                // catch below before it reaches the caller.
                if (_frame?.ShakeHandsEngine?.AppInfo?.IPAddress == null)
                    throw new ConnectionFailedException("The App is not paired or unknown device address.");

                // The input is copied once, so it is enumerated a single time and its Count gives
                // the total shown in every TransferFile.
                var fileList = new List<string>(files);
                var index = 0;
                foreach (var file in fileList)
                {
                    // The index is 1-based and increases even when a file is skipped. For example,
                    // with three files and the second skipped, the third is still sent as number 3
                    // of 3.
                    ++index;
                    // The connection is rechecked before each file. If it drops mid-list, the
                    // remaining files are skipped silently and the method still returns true.
                    if (_frame.ShakeHandsEngine.IsConnected)
                    {
                        var comData = new Communication()
                        {
                            Port = 8010,
                            IPAddress = _frame.ShakeHandsEngine.AppInfo.IPAddress
                        };

                        // Any failure here propagates, so the remaining files are not sent and the
                        // exception is logged and rethrown below.
                        await SendFileAsync(comData, file, index, fileList.Count);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
        }

        /// <summary>
        /// Send file to the app asynchronous.
        /// </summary>
        /// <param name="communication"></param>
        /// <param name="filePath"></param>
        /// <param name="fileNumber"></param>
        /// <param name="totalFileCount"></param>
        /// <returns></returns>
        private async Task SendFileAsync(Communication communication, string filePath, int fileNumber, int totalFileCount)
        {
            // A new client is created for each file, so no socket state is shared between
            // transfers.
            IFileTransferClient client = new FileTransferSocketClient();

            var transferFile = new TransferFile
            {
                DeviceISOCulture = _frame.CurrentUICultureInfo.ToString(),
                FilePath = filePath,
                IDMVersion = _frame.CurrentDataVersion.CurrentVersion,
                Operation = JobOperation.New,
                Type = GetType(filePath),
                UniqueIManagerId = _frame.Device.UniqueIManagerId,
                FileNumber = fileNumber,
                TotalFileCount = totalFileCount
            };

            // Uploading fires before any network I/O. Uploaded fires only if SendAsync completes
            // without throwing.
            OnUploading(transferFile);

            Trace.WriteLine(null, TraceLevel.Verbose,
                $"Send file {transferFile.FilePath} to address {communication.IPAddress}:{communication.Port}");
            // The send is given no cancellation token, so once started it cannot be cancelled from
            // here.
            await client.SendAsync(communication, transferFile, CancellationToken.None);

            OnUploaded(transferFile);
        }

        private JobType GetType(string fileName)
        {
            // Path.GetExtension includes the leading dot, and upper-casing makes the match
            // case-insensitive. For example, "clip.mp4" gives ".MP4", which maps to Video. A file
            // with no extension, an unlisted one or a null name falls to the default and is sent
            // as Photo.
            switch (Path.GetExtension(fileName)?.ToUpper())
            {
                case ".JPG":
                case ".PNG":
                case ".GIF":
                case ".HEIC":
                case ".HEIF":
                    return JobType.Photo;
                case ".MOV":
                case ".MP4":
                case ".MPG":
                case ".MPEG":
                case ".HEIV":
                    return JobType.Video;
                case ".BIN":
                case ".VCF":
                    return JobType.Person;
                case ".ICS":
                    return JobType.Calendar;
                default:
                    return JobType.Photo;
            }
        }
    }
}
