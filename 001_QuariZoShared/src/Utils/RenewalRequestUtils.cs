/*
 * Encodes a certificate type as the first character of a renewal request string, decodes it again,
 * and checks card names against a fixed list.
 */
using QuariZo.Shared.Models.Certificates;

namespace QuariZo.Shared.Utils {
    public static class RenewalRequestUtils {
        public static string PrefixCertificateTypeToRequest(CertificateType certificateType, string request) {
            // The enum's integer value becomes one char, so type value 2 turns 'abc' into U+0002
            // followed by 'abc'. ParseRequest reverses this.
            return Convert.ToChar((int)certificateType) + request;
        }

        public static string ParseRequest(string request, out CertificateType certType) {
            // An empty request throws IndexOutOfRangeException here.
            if(request[0] == '-') {
                throw new ArgumentException("Renewal request cannot start with '-' before parsing!", nameof(request));
            }

            certType = (CertificateType)Convert.ToInt32(request[0]);

            return request[1..];
        }


        private static List<string> _cardsBlacklist = new() {
            "ICA Starcos 3",
            "G&D Starcos 3.0",
            "ICA Starcos 3 eSign"
        };

        public static bool IsCardOnBlacklist(string cardName) {
            // Matches exactly and case-sensitively against the three listed names.
            return _cardsBlacklist.Any(x => x == cardName);
        }
    }
}
