using System.Collections.Generic;
using System.Threading.Tasks;
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Certificates;
using Provider = ICA.NET.ICAPKI2.Models.Provider;

namespace QuariZo.Shared.Services.Crypto
{
    /// <summary>
    /// Reads certificates, present smart cards and cryptographic providers.
    /// </summary>
    public interface ICertificateProvider
    {
        /// <summary>
        /// With the default of true, the returned certificates are paired with their intercons.
        /// </summary>
        Task<List<CertificateModel>> GetCertificatesAsync(bool pairCertIntercons = true);

        /// <summary>
        /// Certificates on the card in the given reader; a null provider lists them all.
        /// </summary>
        Task<List<CertificateModel>> GetCertificatesAsync(CardProvider provider, bool pairCertIntercons = true);

        Task<List<CardProvider>> GetPresentCardsAsync();

        Task<Card> GetPresentCardAsync(string providerName, string readerName);

        /// <summary>
        /// The default of false asks for the non-ECC providers; pass true for ECC ones.
        /// </summary>
        Task<List<Provider>> GetProvidersAsync(bool ecc = false);
    }
}
