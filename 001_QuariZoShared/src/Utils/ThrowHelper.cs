/*
 * Provides small throw helpers. Their attributes keep them out of stack traces and debugger
 * stepping. They also tell nullable analysis that, once a call returns, the checked value is not
 * null or the condition was false.
 */
using ICA.NET.ICAPKI2.Enums;
using QuariZo.Shared.Exceptions;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace QuariZo.Shared.Utils {
    internal static class ThrowHelper {
        [StackTraceHidden]
        [DebuggerHidden]
        public static void ThrowArgumentNullExceptionIfNull<T>([NotNull] T value, string? message = null, [CallerArgumentExpression(nameof(value))] string paramName = "") {
            if(value is null) {
                throw new ArgumentNullException(paramName, message ?? $"Argument '{paramName}' cannot be null.");
            }
        }

        [StackTraceHidden]
        [DebuggerHidden]
        public static void ThrowIfTrue([DoesNotReturnIf(true)] bool condition, string? message = null, [CallerArgumentExpression(nameof(condition))] string exprEval = "") {
            if(condition) {
                throw new Exception(message ?? $"'{exprEval}' is true, which is considered as fault state.");
            }
        }

        [StackTraceHidden]
        [DebuggerHidden]
        [DoesNotReturn]
        public static void ThrowSignatureAlgorithmChangeException(SignatureAlgorithmOid currentValue, SignatureAlgorithmOid newValue) {
            throw new SignatureAlgorithmChangeException(currentValue, newValue);
        }
    }
}
