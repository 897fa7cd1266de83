// Stand-in for the maker's ICAFluentUINet.Abstractions.Dialogs: the dialog service contract 003 programs against.
namespace ICAFluentUINet.Abstractions.Dialogs;

/// <summary>A view that shows itself as a dialog and completes when it is closed.</summary>
public interface ICustomContentDialog
{
    Task ShowAsync();
}

/// <summary>A view that shows itself as a dialog and completes with its result when it is closed.</summary>
public interface ICustomContentDialogWithOutput<T>
{
    Task<T> ShowAsync();
}

/// <summary>Message, question, wait and custom dialogs shown over the application window.</summary>
public interface IDialogManager
{
    /// <summary>Shows an error message; completes when the user closes it.</summary>
    Task ShowErrorDialogAsync(string title, string message, string buttonText);

    /// <summary>Shows an information message; completes when the user closes it.</summary>
    Task ShowInfoDialogAsync(string title, string message, string buttonText);

    /// <summary>Asks a question; true when the positive button was pressed.</summary>
    Task<bool> ShowQuestionDialogAsync(string title, string message, string positiveButtonText, string negativeButtonText);

    /// <summary>Shows a wait dialog without buttons; completes once it is shown. Close it with <see cref="HideWaitDialog"/>.</summary>
    Task ShowWaitDialogAsync(string title, string message);

    /// <summary>Closes the wait dialog shown last (no-op when none is shown).</summary>
    void HideWaitDialog();

    /// <summary>Shows a wait dialog; disposing the result closes it.</summary>
    Task<IDisposable> ShowDisposableWaitDialogAsync(string title, string message);

    Task ShowCustomDialogAsync(ICustomContentDialog dialog);

    Task<T> ShowCustomDialogWithOutputAsync<T>(ICustomContentDialogWithOutput<T> dialog);
}
