/*
 * Stores objects as UTF-8 XML files in the isolated store of the current user and assembly, one
 * file per name. All work is synchronous; the awaits on completed tasks only give the methods a
 * Task shape. Reading a missing file returns default, and deleting one does nothing.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace Evrefen.IO
{
    public sealed class IsolatedStorageRepository : IIORepository
    {
        async Task IIORepository.SaveAsync<T>(T source, string fileName)
        {
            if(fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly();
            // Any existing file is removed before it is created again, so every save starts from
            // an empty file.
            if (isolatedStorage.FileExists(fileName))
            {
                isolatedStorage.DeleteFile(fileName);
            }

            // FileShare.ReadWrite lets other handles read or write the file while it is being
            // serialized.
            using (var storageFile = isolatedStorage.OpenFile(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                if (storageFile.CanSeek)
                {
                    storageFile.Seek(0, SeekOrigin.Begin);
                }

                var serializer = new XmlSerializer(typeof(T));
                using (XmlWriter writer = new XmlTextWriter(storageFile, Encoding.UTF8))
                {
                    serializer.Serialize(writer, source);
                }
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }

        async Task<T> IIORepository.ReadAsync<T>(string fileName)
        {
            if(fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly();
            if (!isolatedStorage.FileExists(fileName))
            {
                // For reference types this is null, so callers get null rather than an exception
                // for a name that was never saved.
                return default;
            }

            using var storageStream = isolatedStorage.OpenFile(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // The reader prohibits DTDs and has no resolver, so a file containing a DTD makes
            // Deserialize throw.
            var serializer = new XmlSerializer(typeof(T));
            using XmlReader reader = new XmlTextReader(storageStream) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            return await Task.FromResult((T) serializer.Deserialize(reader)).ConfigureAwait(false);
        }

        async Task IIORepository.DeleteAsync(string fileName)
        {
            IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly();
            if (isolatedStorage.FileExists(fileName))
            {
                isolatedStorage.DeleteFile(fileName);
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }
    }
}
