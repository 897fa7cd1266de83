/*
 * Brings a process's window or a credential dialog to the foreground; only the dialog call is
 * cancellable.
 */
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services
{
    public interface IWindowService
    {
        void SetForegroundWindow(Process proccess);
        Task SetCredentialDialogToForeground(CancellationToken token);
    }
}
