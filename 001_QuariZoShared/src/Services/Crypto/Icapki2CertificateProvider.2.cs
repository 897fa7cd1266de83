/*
 * Wraps an Icapki2Executor to list certificates, present cards, card providers and cryptographic
 * providers, copying settings from NCConfigManager into each request. Certificate listing first
 * resets the executor and reapplies the configured code page to the ICAPKI2 singleton. It then
 * maps each result to a CertificateModel and, by default, links master and non-master certificates
 * that share an intercon request ID. The other queries build one request object, call the executor
 * once and return its result unchanged.
 */
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Services.Crypto
{
    public class Icapki2CertificateProvider : ICertificateProvider
    {
        private readonly ILogger<Icapki2CertificateProvider> _logger;
        private readonly Icapki2Executor _icapki2;
        private readonly NCConfigManager _config;

        public Icapki2CertificateProvider(
            ILogger<Icapki2CertificateProvider> logger,
            Icapki2Executor icapki2,
            NCConfigManager nCConfigManager
            )
        {
            _logger = logger;
            _icapki2 = icapki2;
            _config = nCConfigManager;
        }

        public async Task<List<CertificateModel>> GetCertificatesAsync(bool pairCertIntercons = true)
        {
            _logger.LogInformation($"{nameof(GetCertificatesAsync)}()");

            // The reset runs before every certificate query, and the code page is set after the
            // reset, not before.
            await ResetIcaPki2();
            GetCertData getCertData = new GetCertData
            {
                ReturnIdString = true,
                Properties = (CertProperties)0x1FFFFFFFFL
            };

            List<Icapki2Certificate> certs = await _icapki2.GetCertAsync(getCertData);
            // Pairing below mutates these models in place, so the list is returned as built.
            List<CertificateModel> certModels = certs.Select(x => new CertificateModel(x)).ToList();
            _logger.LogDebug("Got {} certificates", certModels.Count);
            _logger.LogDebug("", certModels);

            if (pairCertIntercons)
            {
                PairCertIntercons(certModels);
            }
            _logger.LogInformation($"{nameof(GetCertificatesAsync)}() - OK");
            return certModels;
        }

        /// <summary>
        /// Gets card present in reader, that corresponds to provider
        /// </summary>
        public async Task<Card> GetPresentCardAsync(string providerName, string readerName)
        {
            _logger.LogInformation($"{nameof(GetPresentCardAsync)}(string providerName, string? readerName)");
            _logger.LogInformation("providerName: {}\r\nreaderName: {}", providerName, readerName);

            var getPresentCardData = new GetPresentCardData()
            {
                ProviderName = providerName,
                ReaderName = readerName
            };
            var card = await _icapki2.GetPresentCardAsync(getPresentCardData);
            _logger.LogInformation("Card: {}", card.ToJson());

            _logger.LogInformation($"{nameof(GetPresentCardAsync)}(string providerName, string? readerName) - OK");
            return card;
        }

        /// <summary>
        /// Get all CardProviders including related provider, 
        /// certificate and optionally a present card
        /// </summary>
        public async Task<List<CardProvider>> GetPresentCardsAsync()
        {
            _logger.LogInformation($"{nameof(GetPresentCardsAsync)}()");

            // Only PKCS#11-based providers are requested, so providers of other types are not
            // returned.
            var data = new GetPresentCardProvidersData()
            {
                ProviderTypes = new List<ProviderType>
                {
                    ICA.NET.ICAPKI2.Enums.ProviderType.PKCS11_Based
                }
            };
            var cardProviders = await _icapki2.GetPresentCardProvidersAsync(data);
            _logger.LogDebug("Got {} CardProviders", cardProviders.Count);
            _logger.LogDebug("Providers: {}", cardProviders.ToJson());

            _logger.LogInformation($"{nameof(GetPresentCardsAsync)}() - OK");
            return cardProviders;
        }

        public async Task<List<Provider>> GetProvidersAsync(bool ecc = false)
        {
            _logger.LogInformation($"{nameof(GetProvidersAsync)}()");

            // The ecc flag chooses which configured OID list is sent; false, the default, sends
            // the RSA list. ToList gives the request its own list rather than the config
            // collection.
            var data = new GetProvidersData()
            {
                SupportedCypherAlgorithmOids = ecc ? _config.Config.Icapki2.GetProvidersAlgorithms.Ecc.ToList() :
                _config.Config.Icapki2.GetProvidersAlgorithms.Rsa.ToList()
            };
            var providers = await _icapki2.GetProvidersAsync(data);
            _logger.LogDebug("{}", providers.ToJson());

            _logger.LogInformation($"{nameof(GetProvidersAsync)}() - OK");
            return providers;
        }

        private void PairCertIntercons(List<CertificateModel> certs)
        {
            _logger.LogDebug($"{nameof(PairCertIntercons)}(List<CertificateModel> certs)");

            // This is a deferred query, evaluated again by the loop, by each FirstOrDefault and by
            // the final log. It stays consistent because pairing changes only
            // CertIntercon_RelatedCert, never the properties the filter reads.
            var certWithCertIntercon = certs.Where(x =>
            {
                var certIntercon = x.Icapki2Cert.Properties.CERT_INTERCON;
                return certIntercon is not null && certIntercon.CertCount > 0;
            });

            // Certificates with IsMasterCert 1 are masters. Each master is matched to the first
            // certificate in list order with IsMasterCert 0 and the same MasterCertRequestId, so a
            // master and a non-master that both have request ID 7 end up pointing at each other.
            foreach (var cert in certWithCertIntercon.Where(x => x.Icapki2Cert.Properties.CERT_INTERCON.IsMasterCert == 1))
            {
                var findedCert = certWithCertIntercon.FirstOrDefault(x => x.Icapki2Cert.Properties.CERT_INTERCON.MasterCertRequestId ==
                    cert.Icapki2Cert.Properties.CERT_INTERCON.MasterCertRequestId
                    && x.Icapki2Cert.Properties.CERT_INTERCON.IsMasterCert == 0);

                // A master without a partner gets null. If several non-masters share one ID, only
                // the first is linked and the rest are left untouched. If two masters share an ID,
                // both point at the same non-master, which keeps a link to the later master.
                // Certificates with an IsMasterCert value other than 0 or 1 are never paired.
                cert.CertIntercon_RelatedCert = findedCert;
                if (findedCert is not null)
                {
                    findedCert.CertIntercon_RelatedCert = cert;
                }
            }

            _logger.LogDebug("Paired cert intercons: {}", certWithCertIntercon.ToJson());
            _logger.LogDebug($"{nameof(PairCertIntercons)}(List<CertificateModel> certs) - OK");
        }

        private async Task ResetIcaPki2()
        {
            await _icapki2.ResetAsync();
            ICAPKI2.Instance.SetCodePage(_config.Config.Icapki2.CodePage);
        }
    }
}
