/*
 * Guard helpers that throw with a message built from the caller's own argument text.
 * CallerArgumentExpression supplies that text, e.g. ThrowIfTrue(count > 5) reports "'count > 5' is
 * true, which is considered as fault state." The nullable attributes tell the compiler that value
 * is non-null, or condition false, once the call returns, and StackTraceHidden keeps these frames
 * out of stack traces.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using ICA.NET.ICAPKI2.Enums;
using QuariZo.Shared.Exceptions;

namespace QuariZo.Shared.Utils;

internal static class ThrowHelper
{
    [StackTraceHidden]
    [DebuggerHidden]
    public static void ThrowArgumentNullExceptionIfNull<T>([NotNull] T value, string? message = null, [CallerArgumentExpression(nameof(value))] string paramName = "")
    {
        if (value is null)
        {
            throw new ArgumentNullException(paramName, message ?? $"Argument '{paramName}' cannot be null.");
        }
    }

    [StackTraceHidden]
    [DebuggerHidden]
    public static void ThrowIfTrue([DoesNotReturnIf(true)] bool condition, string? message = null, [CallerArgumentExpression(nameof(condition))] string exprEval = "")
    {
        if (condition)
        {
            throw new Exception(message ?? $"'{exprEval}' is true, which is considered as fault state.");
        }
    }

    [StackTraceHidden]
    [DebuggerHidden]
    [DoesNotReturn]
    public static void ThrowSignatureAlgorithmChangeException(SignatureAlgorithmOid currentValue, SignatureAlgorithmOid newValue)
    {
        throw new SignatureAlgorithmChangeException(currentValue, newValue);
    }
}
