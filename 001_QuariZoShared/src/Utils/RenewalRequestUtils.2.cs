/*
 * Encodes a certificate type as a single leading character of a renewal request, decodes it back,
 * and checks card names against a fixed list.
 */
using QuariZo.Shared.Models.Certificates;

namespace QuariZo.Shared.Utils;

public static class RenewalRequestUtils
{
    private static List<string> _cardsBlacklist = new() { "ICA Starcos 3", "G&D Starcos 3.0", "ICA Starcos 3 eSign" };

    public static string PrefixCertificateTypeToRequest(CertificateType certificateType, string request)
    {
        // The enum's integer value becomes the character code, e.g. value 65 gives the prefix 'A';
        // ParseRequest reverses this and returns the rest of the string.
        return Convert.ToChar((int)certificateType).ToString() + request;
    }

    public static string ParseRequest(string request, out CertificateType certType)
    {
        if (request[0] == '-')
        {
            throw new ArgumentException($"Renewal request cannot start with '-' before parsing!", nameof(request));
        }

        certType = (CertificateType)Convert.ToInt32(request[0]);
        return request[1..^0];
    }

    public static bool IsCardOnBlacklist(string cardName)
    {
        return _cardsBlacklist.Any(x => x == cardName);
    }
}
