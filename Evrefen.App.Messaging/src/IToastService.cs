using System.Threading.Tasks;
using Evrefen.App.Messaging.Contracts;

namespace Evrefen.App.Messaging
{
    /// <summary>
    /// Shows a desktop notification.
    /// </summary>
    public interface IToastService
    {
        Task ShowAsync(ToastContent content);

        void Show(ToastContent content);
    }
}
