/*
 * Creates a new key pair through ICAPKI2 and then a certificate request for it. The request refers
 * to the key by container, provider and reader from the same KeyInfo, so key creation has to
 * finish first. It also builds the timestamped container names used for new keys.
 */
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Builders.Create;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Services.Crypto
{
	public class CertificateRequestGenerator : ICertificateRequestGenerator
	{
		private readonly ILogger<CertificateRequestGenerator> _logger;
		private readonly Icapki2Executor _icapki2;
		private readonly IWindowService _windowService;

		/// <summary>
		/// Static so that the lock is shared by every instance and by static callers.
		/// </summary>
		private static readonly object _generateContainerNameSynchronizationObject = new object();

		public CertificateRequestGenerator(ILogger<CertificateRequestGenerator> logger,
			Icapki2Executor icapki2,
			IWindowService windowService)
		{
			_logger = logger;
			_icapki2 = icapki2;
			_windowService = windowService;
		}

		public async Task<string> GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data,
			RequestedExtensionsModel requestedExtensions)
		{
			_logger.LogInformation(
				"GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions)");

			_logger.LogDebug("keyInfo: {k}\r\ndata: {d}\r\nrequestedExtensions: {ext}", keyInfo.ToJson(), data.ToJson(),
				requestedExtensions.ToJson());

			_logger.LogDebug("Building CreateKeyData");
			var createKeyData = new CreateKeyDataBuilder()
				.SetProviderName(keyInfo.ProviderName)
				.SetReaderName(keyInfo.ReaderName)
				.SetKeyGenAlgorithm(keyInfo.KeyGenAlgorithm)
				.SetKeyGenFlag(keyInfo.KeyGenFlag)
				.SetRsaKeyLength(keyInfo.RsaKeyLength)
				.SetEccCurveOid(keyInfo.EccCurveAlgorithmOid)
				.SetContainerName(keyInfo.ContainerName)
				.Build();
			_logger.LogDebug("Creating key");

			// Not awaited: a background task tries for up to 5000 ms to bring the credential
			// dialog to the foreground while the key is created, and the token stops it
			// afterwards.
			var cts = new CancellationTokenSource();
			cts.CancelAfter(5000);
			_ = Task.Run(() => _windowService.SetCredentialDialogToForeground(cts.Token));

			await _icapki2.CreateKeyAsync(createKeyData);
			_logger.LogDebug("Key created");

			_logger.LogDebug("Creating request");
			_logger.LogDebug("Setting common request info");
			var optiCreateRequestDataBuilder = new CreateRequestDataBuilder()
				.SetProviderName(keyInfo.ProviderName)
				.SetReaderName(keyInfo.ReaderName)
				.SetAttributes(new AttributeModel(keyInfo.SecureStoreCardInfo, keyInfo.EopCardInfo,
					requestedExtensions))
				.SetKeySpec(keyInfo.KeySpec)
				.SetContainerName(keyInfo.ContainerName)
				.SetSignatureAlgorithmOid(keyInfo.SignatureAlgorithm);

			// Padding is set only for RSA keys that carry a padding value, such as the RsaPss case
			// from renewal.
			if (keyInfo.KeyGenAlgorithm == KeyGenAlgorithm.Rsa && keyInfo.Padding.HasValue && keyInfo.Padding.HasValue)
				optiCreateRequestDataBuilder = optiCreateRequestDataBuilder.SetPadding(keyInfo.Padding.Value);

			_logger.LogDebug("Setting certificate profile info");
			// Subject items are added in the collection's order.
			foreach (var item in data)
			{
				optiCreateRequestDataBuilder.AddSubjectItem(new SubjectModel(item.OID, item.Data, item.Type));
			}

			_logger.LogDebug("Building ICAPKI2 request object");
			var createRequestData = optiCreateRequestDataBuilder.Build();
			var response = await _icapki2.CreateRequestAsync(createRequestData);
			_logger.LogInformation(
				"GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions) - OK");

			return response;
		}

		/// <summary>
		/// Names differ only by a local timestamp with second precision, for example "Objekt
		/// 05/03/2024 14:07:09". Twins names use a QC or SC prefix and ignore the language.
		/// </summary>
		public static string GenerateContainerName(AppLanguage currentLang, bool isTwins = false, bool forQc = true)
		{
			lock (_generateContainerNameSynchronizationObject)
			{
				if (isTwins)
					return $"Twins{(forQc ? "QC" : "SC")} {DateTime.Now:dd/MM/yyyy HH:mm:ss}";

				var prefix = currentLang == AppLanguage.en ? "Object" : "Objekt";
				return $"{prefix} {DateTime.Now:dd/MM/yyyy HH:mm:ss}";
			}
		}
	}
}
