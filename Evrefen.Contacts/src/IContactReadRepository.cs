/*
 * Asynchronous read access to contacts: all full Person records, lightweight previews, one Person
 * by id, and a contact's photo as a Stream, each with a cancellation token.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Contacts
{
    public interface IContactReadRepository
    {
        Task<IReadOnlyCollection<Person>> GetAsync(CancellationToken token);
        Task<IReadOnlyCollection<PersonContactPreview>> GetPreviewAsync(CancellationToken token);
        Task<Person> GetAsync(string id, CancellationToken token);
        Task<Stream> GetContactPhotoAsync(string id, CancellationToken token);
    }
}
