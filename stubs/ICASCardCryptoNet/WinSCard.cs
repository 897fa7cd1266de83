// Stand-in for the maker's ICASCardCryptoNet.WinSmartCard.WinSCard (a PC/SC context). There is no PC/SC here:
// readers and cards are those of the ICAPKI2 stand-in's software card. $ICAPKI2_SOFTCARD_DIR names a folder;
// each subfolder is a reader (folder name = reader name); a card is in (and ready in) a reader when that folder
// holds card.json.
namespace ICASCardCryptoNet.WinSmartCard;

/// <summary>Scope of a PC/SC context (SCardEstablishContext).</summary>
public enum SCARD_SCOPE
{
    SCARD_SCOPE_USER = 0,
    SCARD_SCOPE_TERMINAL = 1,
    SCARD_SCOPE_SYSTEM = 2,
}

/// <summary>A smart-card error with its PC/SC code.</summary>
public class WinSCardException(uint errorCode, string message) : Exception(message)
{
    public const uint SCARD_E_UNKNOWN_READER = 0x80100009;
    public const uint SCARD_E_TIMEOUT = 0x8010000A;
    public const uint SCARD_E_NO_SERVICE = 0x8010001D;
    public const uint SCARD_E_INVALID_HANDLE = 0x80100003;

    public uint ErrorCode { get; } = errorCode;
}

public sealed class WinSCard : IDisposable
{
    public const string SoftCardDirVariable = "ICAPKI2_SOFTCARD_DIR";

    private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(200);
    private bool _disposed;

    private WinSCard(SCARD_SCOPE scope) => Scope = scope;

    public SCARD_SCOPE Scope { get; }

    /// <summary>Opens a context; fails with SCARD_E_NO_SERVICE when no software-card folder is configured.</summary>
    public static WinSCard Create(SCARD_SCOPE scope)
    {
        if (SoftCardRoot() is null)
            throw new WinSCardException(WinSCardException.SCARD_E_NO_SERVICE, $"The smart card service is not available ({SoftCardDirVariable} names no folder).");
        return new WinSCard(scope);
    }

    /// <summary>Names of the readers present.</summary>
    public IReadOnlyList<string> ListReaders()
    {
        ThrowIfDisposed();
        var root = SoftCardRoot();
        return root is null ? [] : Directory.GetDirectories(root).Select(Path.GetFileName).OfType<string>().Order(StringComparer.Ordinal).ToList();
    }

    /// <summary>True when a card is in <paramref name="readerName"/>.</summary>
    public bool IsCardPresent(string readerName)
    {
        ThrowIfDisposed();
        var folder = ReaderFolder(readerName);
        return folder is not null && File.Exists(Path.Combine(folder, "card.json"));
    }

    /// <summary>
    /// Blocks until <paramref name="readerName"/> exists (at most <paramref name="readerTimeout"/>) and then until a
    /// card is ready in it (at most <paramref name="cardTimeout"/>); throws <see cref="WinSCardException"/>
    /// (SCARD_E_UNKNOWN_READER / SCARD_E_TIMEOUT) when a wait runs out.
    /// </summary>
    public void WaitForCardReady(string readerName, TimeSpan readerTimeout, TimeSpan cardTimeout)
    {
        ThrowIfDisposed();
        ArgumentException.ThrowIfNullOrEmpty(readerName);
        if (!WaitUntil(() => ReaderFolder(readerName) is not null, readerTimeout))
            throw new WinSCardException(WinSCardException.SCARD_E_UNKNOWN_READER, $"Reader '{readerName}' did not appear within {readerTimeout}.");
        if (!WaitUntil(() => IsCardPresent(readerName), cardTimeout))
            throw new WinSCardException(WinSCardException.SCARD_E_TIMEOUT, $"No card was ready in reader '{readerName}' within {cardTimeout}.");
    }

    public void Dispose() => _disposed = true;

    private static bool WaitUntil(Func<bool> condition, TimeSpan timeout)
    {
        var deadline = DateTime.UtcNow + (timeout < TimeSpan.Zero ? TimeSpan.Zero : timeout);
        while (true)
        {
            if (condition())
                return true;
            var left = deadline - DateTime.UtcNow;
            if (left <= TimeSpan.Zero)
                return false;
            Thread.Sleep(left < PollInterval ? left : PollInterval);
        }
    }

    private static string? SoftCardRoot()
    {
        var root = Environment.GetEnvironmentVariable(SoftCardDirVariable);
        return !string.IsNullOrWhiteSpace(root) && Directory.Exists(root) ? root : null;
    }

    private static string? ReaderFolder(string readerName)
    {
        var root = SoftCardRoot();
        if (root is null || readerName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || readerName is "." or "..")
            return null;
        var folder = Path.Combine(root, readerName);
        return Directory.Exists(folder) ? folder : null;
    }

    private void ThrowIfDisposed()
    {
        if (_disposed)
            throw new WinSCardException(WinSCardException.SCARD_E_INVALID_HANDLE, "The smart card context has been released.");
    }
}
