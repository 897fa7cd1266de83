// Stand-in for the maker's ICA.NET.SmartCards.MinidriverUtils. The real one turns on the card minidriver's
// "extended PIN cache" for the card in a reader. The software card of the ICAPKI2 stand-in ($ICAPKI2_SOFTCARD_DIR:
// subfolder = reader, card.json = card present) has no PIN cache, so this only reports whether there is a card
// it would apply to; the setting itself is remembered per reader for the process.
using System.Collections.Concurrent;

namespace ICA.NET.SmartCards;

public static class MinidriverUtils
{
    public const string SoftCardDirVariable = "ICAPKI2_SOFTCARD_DIR";

    private static readonly ConcurrentDictionary<string, bool> PinCacheEnabled = new(StringComparer.Ordinal);

    /// <summary>
    /// True when a card is in <paramref name="readerName"/> (and the cache is now marked on for it), false when there
    /// is no such reader or no card in it. Throws <see cref="ArgumentException"/> for an empty reader name.
    /// </summary>
    public static bool SetExtendedPinCache(string readerName)
    {
        ArgumentException.ThrowIfNullOrEmpty(readerName);
        var root = Environment.GetEnvironmentVariable(SoftCardDirVariable);
        if (string.IsNullOrWhiteSpace(root) || readerName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || readerName is "." or "..")
            return false;
        var folder = Path.Combine(root, readerName);
        if (!File.Exists(Path.Combine(folder, "card.json")))
            return false;
        PinCacheEnabled[readerName] = true;
        return true;
    }

    /// <summary>True when <see cref="SetExtendedPinCache"/> succeeded for <paramref name="readerName"/> in this process.</summary>
    public static bool IsExtendedPinCacheSet(string readerName) => PinCacheEnabled.TryGetValue(readerName, out var on) && on;
}
