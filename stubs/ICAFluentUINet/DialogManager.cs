// Stand-in for the maker's ICAFluentUINet.DialogManager: IDialogManager on top of ModernWpf's ContentDialog.
// Callable from any thread (work is marshalled to the application's dispatcher).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ICAFluentUINet.Abstractions.Dialogs;
using ModernWpf.Controls;

namespace ICAFluentUINet;

public class DialogManager : IDialogManager
{
    private readonly List<ContentDialog> _waitDialogs = [];

    public Task ShowErrorDialogAsync(string title, string message, string buttonText) =>
        OnUi(async () =>
        {
            await CreateMessageDialog(title, message, closeText: buttonText).ShowAsync();
        });

    public Task ShowInfoDialogAsync(string title, string message, string buttonText) =>
        OnUi(async () =>
        {
            await CreateMessageDialog(title, message, closeText: buttonText).ShowAsync();
        });

    public Task<bool> ShowQuestionDialogAsync(string title, string message, string positiveButtonText, string negativeButtonText) =>
        OnUi(async () =>
        {
            var dialog = CreateMessageDialog(title, message, closeText: negativeButtonText);
            dialog.PrimaryButtonText = positiveButtonText;
            dialog.DefaultButton = ContentDialogButton.Primary;
            return await dialog.ShowAsync() == ContentDialogResult.Primary;
        });

    public Task ShowWaitDialogAsync(string title, string message) => OnUi(async () =>
    {
        await ShowWaitCoreAsync(title, message);
    });

    public void HideWaitDialog()
    {
        var dispatcher = Dispatcher;
        if (dispatcher is not null && !dispatcher.CheckAccess())
        {
            dispatcher.Invoke(HideWaitDialog);
            return;
        }
        ContentDialog? last;
        lock (_waitDialogs)
        {
            if (_waitDialogs.Count == 0)
                return;
            last = _waitDialogs[^1];
            _waitDialogs.RemoveAt(_waitDialogs.Count - 1);
        }
        last.Hide();
    }

    public Task<IDisposable> ShowDisposableWaitDialogAsync(string title, string message) =>
        OnUi<IDisposable>(async () =>
        {
            var dialog = await ShowWaitCoreAsync(title, message);
            return new WaitDialogCloser(this, dialog);
        });

    public Task ShowCustomDialogAsync(ICustomContentDialog dialog)
    {
        ArgumentNullException.ThrowIfNull(dialog);
        return OnUi(dialog.ShowAsync);
    }

    public Task<T> ShowCustomDialogWithOutputAsync<T>(ICustomContentDialogWithOutput<T> dialog)
    {
        ArgumentNullException.ThrowIfNull(dialog);
        return OnUi(dialog.ShowAsync);
    }

    private async Task<ContentDialog> ShowWaitCoreAsync(string title, string message)
    {
        var panel = new StackPanel { MinWidth = 280 };
        panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 16) });
        panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 4 });
        var dialog = new ContentDialog { Title = title, Content = panel };
        lock (_waitDialogs)
            _waitDialogs.Add(dialog);
        _ = dialog.ShowAsync();
        // Let the dialog render before the caller starts its (possibly blocking) work.
        await dialog.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Render);
        return dialog;
    }

    private void CloseWaitDialog(ContentDialog dialog)
    {
        if (!dialog.CheckAccess())
        {
            dialog.Dispatcher.Invoke(() => CloseWaitDialog(dialog));
            return;
        }
        lock (_waitDialogs)
            _waitDialogs.Remove(dialog);
        dialog.Hide();
    }

    private static ContentDialog CreateMessageDialog(string title, string message, string closeText) => new()
    {
        Title = title,
        Content = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap },
        CloseButtonText = closeText,
        DefaultButton = ContentDialogButton.Close,
    };

    private static Dispatcher? Dispatcher => Application.Current?.Dispatcher;

    private static Task OnUi(Func<Task> action)
    {
        var dispatcher = Dispatcher;
        if (dispatcher is null || dispatcher.CheckAccess())
            return action();
        return dispatcher.InvokeAsync(action).Task.Unwrap();
    }

    private static Task<T> OnUi<T>(Func<Task<T>> action)
    {
        var dispatcher = Dispatcher;
        if (dispatcher is null || dispatcher.CheckAccess())
            return action();
        return dispatcher.InvokeAsync(action).Task.Unwrap();
    }

    private sealed class WaitDialogCloser(DialogManager owner, ContentDialog dialog) : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
                owner.CloseWaitDialog(dialog);
        }
    }
}
