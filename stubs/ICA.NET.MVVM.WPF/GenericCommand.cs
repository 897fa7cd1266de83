// Stand-in for the maker's ICA.NET.MVVM.WPF GenericCommand / GenericCommand<T>: synchronous ICommand wrappers.
using System.Windows.Input;

namespace ICA.NET.MVVM.WPF;

/// <summary>Runs an action; the parameterless form ignores the command parameter.</summary>
public class GenericCommand : ICommand
{
    private readonly Action<object?> _execute;
    private readonly Func<object?, bool>? _canExecute;

    public GenericCommand(Action execute, Func<bool>? canExecute = null)
    {
        ArgumentNullException.ThrowIfNull(execute);
        _execute = _ => execute();
        _canExecute = canExecute is null ? null : _ => canExecute();
    }

    public GenericCommand(Action<object> execute, Func<object, bool>? canExecute = null)
    {
        ArgumentNullException.ThrowIfNull(execute);
        _execute = p => execute(p!);
        _canExecute = canExecute is null ? null : p => canExecute(p!);
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => _canExecute?.Invoke(parameter) ?? true;

    public void Execute(object? parameter)
    {
        if (CanExecute(parameter))
            _execute(parameter);
    }

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}

/// <summary>Runs an action with the command parameter converted to <typeparamref name="T"/>.</summary>
public class GenericCommand<T> : ICommand
{
    private readonly Action<T> _execute;
    private readonly Func<T, bool>? _canExecute;

    public GenericCommand(Action<T> execute, Func<T, bool>? canExecute = null)
    {
        ArgumentNullException.ThrowIfNull(execute);
        _execute = execute;
        _canExecute = canExecute;
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => _canExecute?.Invoke(CommandParameter.Convert<T>(parameter)) ?? true;

    public void Execute(object? parameter)
    {
        var value = CommandParameter.Convert<T>(parameter);
        if (_canExecute?.Invoke(value) ?? true)
            _execute(value);
    }

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
