/*
 * Contract for reading persons out of a vCard file and for writing persons as binary files,
 * returning the paths written.
 */
using Evrefen.Shared.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evrefen.Contact
{
    public interface IPersonSerializer
    {
        Task<IReadOnlyCollection<Shared.Data.Person>> FromVCardFile(string vCardFilePath);

        Task<IReadOnlyCollection<string>> ToBinaryFileAsync(IEnumerable<Shared.Data.Person> persons);

        Task<string> ToBinaryFileAsync(Shared.Data.Person person);
    }
}
