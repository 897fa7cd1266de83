/*
 * Reads smart-card, provider and certificate information through an Icapki2Executor for the rest
 * of the application. Certificate listings first reset the ICAPKI2 library and apply the
 * configured code page. Each returned Icapki2Certificate is then wrapped in a CertificateModel.
 * Unless told not to, paired certificates are linked to each other through
 * CertIntercon_RelatedCert. Card and provider queries call the executor directly, without the
 * reset.
 */
using Microsoft.Extensions.Logging;

using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;

using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils;
using Provider = ICA.NET.ICAPKI2.Models.Provider;

namespace QuariZo.Shared.Services.Crypto
{
	public class Icapki2CertificateProvider : ICertificateProvider
	{
		private readonly ILogger<Icapki2CertificateProvider> _logger;
		private readonly Icapki2Executor _icapki2;
		private readonly NCConfigManager _config;

		public Icapki2CertificateProvider(ILogger<Icapki2CertificateProvider> logger, Icapki2Executor icapki2, NCConfigManager nCConfigManager)
		{
			_logger = logger;
			_icapki2 = icapki2;
			_config = nCConfigManager;
		}

		/// <summary>
		/// Lists certificates from all providers, requesting every property and an ID string.
		/// pairCertIntercons decides whether master and child certificates are linked before the
		/// list is returned.
		/// </summary>
		public async Task<List<CertificateModel>> GetCertificatesAsync(bool pairCertIntercons = true)
		{
			_logger.LogInformation(message: "GetCertificatesAsync()");
			await ResetIcaPki2();

			List<Icapki2Certificate> certList = await _icapki2.GetCertAsync(new GetCertData
			{
				ReturnIdString = true,
				Properties = CertProperties.ALL
			});

			// Convert from Icapki2Certificate to CertificateModel for easier usage
			List<CertificateModel> converted = certList.Select(x =>
			{
				return new CertificateModel(x);
			}).ToList();

			_logger.LogDebug(message: "Got {} certificates", converted.Count);
			_logger.LogDebug(message: "{Certs}", args: converted);

			if (pairCertIntercons)
			{
				PairCertIntercons(converted);
			}

			_logger.LogInformation(message: "GetCertificatesAsync() - OK");

			return converted;
		}

		/// <summary>
		/// Works like the overload above but is limited to the given card's reader and provider. A
		/// null provider falls back to the unfiltered listing.
		/// </summary>
		public async Task<List<CertificateModel>> GetCertificatesAsync(CardProvider provider, bool pairCertIntercons = true)
		{
			if (provider == null) return await GetCertificatesAsync(pairCertIntercons);

			_logger.LogInformation(message: "GetCertificatesAsync()");
			await ResetIcaPki2();

			List<Icapki2Certificate> certList = await _icapki2.GetCertAsync(new GetCertData
			{
				ReaderName = provider.ReaderName,
				ProviderName = provider.Name,
				ReturnIdString = true,
				Properties = CertProperties.ALL
			});

			// Convert from Icapki2Certificate to CertificateModel for easier usage
			List<CertificateModel> converted = certList.Select(x =>
			{
				return new CertificateModel(x);
			}).ToList();

			_logger.LogDebug(message: "Got {} certificates", converted.Count);
			_logger.LogDebug(message: "{Certs}", args: converted);

			if (pairCertIntercons)
			{
				PairCertIntercons(converted);
			}

			_logger.LogInformation(message: "GetCertificatesAsync() - OK");

			return converted;
		}

		public async Task<Card> GetPresentCardAsync(string providerName, string readerName)
		{
			_logger.LogInformation(message: "GetPresentCardAsync(string providerName, string? readerName)");
			_logger.LogInformation("providerName: {}\r\nreaderName: {}", providerName, readerName);

			Card card = await _icapki2.GetPresentCardAsync(new GetPresentCardData
			{
				ProviderName = providerName,
				ReaderName = readerName
			});

			_logger.LogInformation("Card: {}", Helpers.ToJson(card));
			_logger.LogInformation(message: "GetPresentCardAsync(string providerName, string? readerName) - OK");

			return card;
		}

		/// <summary>
		/// Only providers of type SMARTCARD are requested, so other provider kinds are left out of
		/// the result.
		/// </summary>
		public async Task<List<CardProvider>> GetPresentCardsAsync()
		{
			_logger.LogInformation(message: "GetPresentCardsAsync()");
			List<CardProvider> providers = await _icapki2.GetPresentCardProvidersAsync(new GetPresentCardProvidersData
			{
				ProviderTypes = new()
				{
					ProviderType.SMARTCARD
				}
			});

			_logger.LogDebug("Got {} CardProviders", providers.Count);
			_logger.LogDebug("Providers: {}", Helpers.ToJson(providers));
			_logger.LogInformation("GetPresentCardsAsync() - OK");

			return providers;
		}

		/// <summary>
		/// ecc chooses which configured list of algorithm OIDs the returned providers must support:
		/// the ECC list when true, the RSA list otherwise.
		/// </summary>
		public async Task<List<Provider>> GetProvidersAsync(bool ecc = false)
		{
			_logger.LogInformation(message: "GetProvidersAsync()");
			List<Provider> providers = await _icapki2.GetProvidersAsync(new GetProvidersData
			{
				SupportedCypherAlgorithmOids = ecc ? _config.Config.Icapki2.GetProvidersAlgorithms.Ecc.ToList() : _config.Config.Icapki2.GetProvidersAlgorithms.Rsa.ToList()
			});
			_logger.LogDebug("{}", Helpers.ToJson(providers));
			_logger.LogInformation(message: "GetProvidersAsync() - OK");

			return providers;
		}


		/// <summary>
		/// Links each master certificate (IsMasterCert == 1) to the first certificate with
		/// IsMasterCert == 0 and the same MasterCertRequestId, and links that child back to the
		/// master. For example, master A and child B both carrying request ID 7 end up pointing at
		/// each other. A master with no match gets null, and a second child with ID 7 stays
		/// unlinked.
		/// </summary>
		private void PairCertIntercons(List<CertificateModel> certs)
		{
			_logger.LogDebug(message: "PairCertIntercons(List<CertificateModel> certs)");
			// Only certificates with CERT_INTERCON set and a CertCount above zero take part. The
			// query is deferred, so it runs again for every master and once more for the final
			// log.
			var certInterconsList = certs.Where(x => x.Icapki2Cert.Properties.CERT_INTERCON != null && x.Icapki2Cert.Properties.CERT_INTERCON.CertCount > 0);
			foreach (var masterCertIntercon in certInterconsList.Where(x => x.Icapki2Cert.Properties.CERT_INTERCON.IsMasterCert == 1))
			{
				// Get child cert
				var childCert = certInterconsList.FirstOrDefault(x => x.Icapki2Cert.Properties.CERT_INTERCON.MasterCertRequestId == masterCertIntercon.Icapki2Cert.Properties.CERT_INTERCON.MasterCertRequestId
																		&& x.Icapki2Cert.Properties.CERT_INTERCON.IsMasterCert == 0);

				masterCertIntercon.CertIntercon_RelatedCert = childCert;
				if (childCert != null)
				{
					childCert.CertIntercon_RelatedCert = masterCertIntercon;
				}
			}

			_logger.LogDebug("Paired cert intercons: {}", Helpers.ToJson(certInterconsList));
			_logger.LogDebug(message: "PairCertIntercons(List<CertificateModel> certs) - OK");
		}

		/// <summary>
		/// The code page is set only after the reset completes, so the listing that follows uses
		/// the configured code page.
		/// </summary>
		private async Task ResetIcaPki2()
		{
			await _icapki2.ResetAsync();
			ICAPKI2.Instance.SetCodePage(_config.Config.Icapki2.CodePage);
		}
	}
}
