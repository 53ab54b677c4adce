/*
 * Reads a file at a given path into full Person records or lightweight previews, and serializes a
 * Person either to a string or to a target file, reporting a bool result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Evrefen.Contacts
{
    public interface IPersonSerializer
    {
        Task<IReadOnlyCollection<Person>> DeserializeToPersonAsync(string vCardFilePath);
        Task<IReadOnlyCollection<PersonContactPreview>> DeserializeToPersonPreviewAsync(string vCardFilePath);
        Task<string> SerializeAsync(Person item);
        Task<bool> SerializeAsync(Person item, string targetFilePath);
    }
}
