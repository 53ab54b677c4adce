/*
 * A contract for a target that handles file paths dropped onto it asynchronously.
 */
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.MVVM
{
    public interface IFileDragDropTarget
    {
        Task OnFileDrop(string[] filePaths);
    }
}
