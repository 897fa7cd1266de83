/*
 * Brings windows to the front through the user32 SetForegroundWindow and GetForegroundWindow
 * calls. SetCredentialDialogToForeground polls without pausing for exactly one CredentialUIBroker
 * process and pushes its main window forward until it is the foreground window or the token is
 * cancelled. It runs synchronously and returns an already completed task.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using QuariZo.Shared.Services;

namespace QuariZo.Services;

public class WindowService : IWindowService
{
    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    internal static extern nint SetForegroundWindow(nint hWnd);

    [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
    internal static extern nint GetForegroundWindow();

    public void SetForegroundWindow(Process proccess)
    {
        SetForegroundWindow(proccess.MainWindowHandle);
    }

    public Task SetCredentialDialogToForeground(CancellationToken token)
    {
        bool isInForeground = false;

        while (!token.IsCancellationRequested && !isInForeground)
        {
            var processes = Process.GetProcessesByName("CredentialUIBroker");
            // With zero or several matching processes nothing is done and the loop polls again at
            // once.
            if (processes.Length == 1)
            {
                SetForegroundWindow(processes[0].MainWindowHandle);
                // The loop ends only when the foreground handle equals this process's main window
                // handle.
                isInForeground = processes[0].MainWindowHandle == GetForegroundWindow();
            }
        }

        return Task.CompletedTask;
    }
}
