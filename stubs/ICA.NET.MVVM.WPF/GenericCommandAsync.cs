// Stand-in for the maker's ICA.NET.MVVM.WPF GenericCommandAsync / GenericCommandAsync<T>: ICommand wrappers
// around asynchronous methods. While a run is in progress CanExecute is false, so a double click does not start
// the same work twice.
using System.Windows.Input;

namespace ICA.NET.MVVM.WPF;

/// <summary>Base of the asynchronous commands: re-entrancy guard and CanExecuteChanged.</summary>
public abstract class AsyncCommandBase : ICommand
{
    private int _running;

    public event EventHandler? CanExecuteChanged;

    /// <summary>True while a started run has not finished.</summary>
    public bool IsExecuting => Volatile.Read(ref _running) != 0;

    public bool CanExecute(object? parameter) => !IsExecuting && CanExecuteCore(parameter);

    /// <summary>
    /// ICommand entry point (fire and forget). An exception of the awaited method surfaces on the caller's
    /// synchronisation context (in WPF: Application.DispatcherUnhandledException), as with any async void handler.
    /// </summary>
    public async void Execute(object? parameter) => await ExecuteAsync(parameter);

    /// <summary>Runs the command and completes when the wrapped method completes (awaitable, e.g. in tests).</summary>
    public async Task ExecuteAsync(object? parameter)
    {
        if (!CanExecute(parameter))
            return;
        if (Interlocked.Exchange(ref _running, 1) != 0)
            return;
        RaiseCanExecuteChanged();
        try
        {
            await RunAsync(parameter);
        }
        finally
        {
            Volatile.Write(ref _running, 0);
            RaiseCanExecuteChanged();
        }
    }

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    protected virtual bool CanExecuteCore(object? parameter) => true;

    protected abstract Task RunAsync(object? parameter);
}

/// <summary>Runs <c>Func&lt;Task&gt;</c> (parameter ignored) or <c>Func&lt;object, Task&gt;</c>.</summary>
public class GenericCommandAsync : AsyncCommandBase
{
    private readonly Func<object?, Task> _execute;
    private readonly Func<object?, bool>? _canExecute;

    public GenericCommandAsync(Func<Task> execute, Func<bool>? canExecute = null)
    {
        ArgumentNullException.ThrowIfNull(execute);
        _execute = _ => execute();
        _canExecute = canExecute is null ? null : _ => canExecute();
    }

    public GenericCommandAsync(Func<object, Task> execute, Func<object, bool>? canExecute = null)
    {
        ArgumentNullException.ThrowIfNull(execute);
        _execute = p => execute(p!);
        _canExecute = canExecute is null ? null : p => canExecute(p!);
    }

    protected override bool CanExecuteCore(object? parameter) => _canExecute?.Invoke(parameter) ?? true;

    protected override Task RunAsync(object? parameter) => _execute(parameter) ?? Task.CompletedTask;
}

/// <summary>Runs an asynchronous method with the command parameter converted to <typeparamref name="T"/>.</summary>
public class GenericCommandAsync<T> : AsyncCommandBase
{
    /// <summary>The method a parameterised command runs.</summary>
    public delegate Task ToExecuteAsyncWithParam(T param);

    private readonly ToExecuteAsyncWithParam _execute;
    private readonly Func<T, bool>? _canExecute;

    public GenericCommandAsync(ToExecuteAsyncWithParam execute, Func<T, bool>? canExecute = null)
    {
        ArgumentNullException.ThrowIfNull(execute);
        _execute = execute;
        _canExecute = canExecute;
    }

    protected override bool CanExecuteCore(object? parameter) => _canExecute?.Invoke(CommandParameter.Convert<T>(parameter)) ?? true;

    protected override Task RunAsync(object? parameter) => _execute(CommandParameter.Convert<T>(parameter)) ?? Task.CompletedTask;
}
