/*
 * Wraps another IIORepository so objects are stored as encrypted XML. On save, T is
 * XML-serialized, encrypted into a Base64 string, and that string is handed to the inner
 * repository. On read, the string is fetched, decrypted and deserialized back into T. Deletion
 * passes straight through.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace Evrefen.IO
{
    public sealed class EncryptStorageRepository : IIORepository
    {
        private readonly IIORepository _repository;

        public EncryptStorageRepository(IIORepository repository)
        {
            _repository = repository;
        }

        async Task IIORepository.SaveAsync<T>(T source, string fileName)
        {
            if(fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            var serializer = new XmlSerializer(typeof(T));
            // The XML goes through a temporary file on disk, which the finally block removes
            // whether or not the save succeeds; a failed delete is only printed to the console.
            var tempFile = Path.GetTempFileName();
            try
            {
                using (XmlWriter writer = new XmlTextWriter(tempFile, Encoding.UTF8))
                {
                    serializer.Serialize(writer, source);
                }

                string result;
                using (var fileStream = File.OpenText(tempFile))
                {
                    result = await fileStream.ReadToEndAsync();
                }

                var textToEncrypt = CryptoService.EncryptNative(result);
                await _repository.SaveAsync(textToEncrypt, fileName);
            }
            finally
            {
                try
                {
                    File.Delete(tempFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        async Task<T> IIORepository.ReadAsync<T>(string fileName)
        {
            if(fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // A null or undecryptable string from the inner repository becomes an empty string
            // here, and deserializing an empty document throws rather than returning default.
            var textToDecrypt = CryptoService.DecryptNative(await _repository.ReadAsync<string>(fileName));

            var serializer = new XmlSerializer(typeof(T));
            // The decrypted text is parsed with DTD processing prohibited and no resolver, so a
            // document carrying a DTD throws instead of being expanded.
            using var stringReader = new StringReader(textToDecrypt);
            using XmlReader reader = new XmlTextReader(stringReader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            return (T)serializer.Deserialize(reader);
        }

        async Task IIORepository.DeleteAsync(string fileName)
        {
            await _repository.DeleteAsync(fileName);
        }
    }
}
