// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): its two exception types.
namespace ICA.NET.ICAPKI2.Exceptions;

/// <summary>An operation failed. The message has the parseable form
/// "JsonApi::Operation failed (ErrorNumber: 0x80090016, ErrorMessage: ..., ErrorDescription: ...)"; an
/// error raised by the system (crypto, file or access error) carries instead of the message pair an
/// item "System error (0x8009000f): text" with the lower-case HRESULT.</summary>
public class ICAPKI2Exception : Exception
{
    public ICAPKI2Exception(string operation, int hresult, string errorMessage, string? errorDescription = null,
        bool systemError = false, Exception? inner = null)
        : base(Format(operation, hresult, errorMessage, errorDescription, systemError), inner)
    {
        HResult = hresult;
        Icapki2ErrorMessage = Message;
    }

    public string Icapki2ErrorMessage { get; }

    private static string Format(string operation, int hresult, string message, string? description, bool systemError)
    {
        var items = new List<string> { $"ErrorNumber: 0x{hresult:x8}" };
        if (systemError)
            items.Add($"System error (0x{hresult:x8}): {Clean(message)}");
        else
        {
            items.Add($"ErrorMessage: {Clean(message)}");
            if (!string.IsNullOrWhiteSpace(description))
                items.Add($"ErrorDescription: {Clean(description)}");
        }
        return $"{operation} failed ({string.Join(", ", items)})";
    }

    // The parser splits on ", " and ": " and takes the text between the first '(' and the last ')'.
    private static string Clean(string text) => text.ReplaceLineEndings(" ").Replace(", ", "; ").Replace(": ", " - ")
        .Replace('(', '[').Replace(')', ']').Trim();
}

/// <summary>An error found on the managed side (bad arguments, no card present). Deliberately not an
/// ICAPKI2Exception: callers test the two types in turn.</summary>
public class ICAPKI2ExceptionFromNet(string message, Exception? inner = null) : Exception(message, inner)
{
    public const string NoCardProviders = "No present card providers found! Most likely no card is inserted.";
}
