using System.Threading.Tasks;
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.KeyInfoModels;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace QuariZo.Shared.Services.Crypto
{
    /// <summary>
    /// Builds a certificate request from the key, the subject names and the requested extensions,
    /// and returns it as a string.
    /// </summary>
    public interface ICertificateRequestGenerator
    {
        Task<string> GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data,
            RequestedExtensionsModel requestedExtensions);

        /// <summary>
        /// Creates the key pair the request will be signed with.
        /// </summary>
        Task GeneratePrivateKeyAsync(KeyInfo keyInfo);

        /// <summary>
        /// Creates the request for a key made by GeneratePrivateKeyAsync.
        /// </summary>
        Task<string> GenerateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions);
    }
}
