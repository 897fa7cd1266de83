using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Builders.Create;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.Crypto
{
    /// <summary>
    /// Creates private keys and PKCS#10 requests through Icapki2Executor and builds key container
    /// names.
    /// </summary>
    public class CertificateRequestGenerator : ICertificateRequestGenerator
    {
        private readonly ILogger<CertificateRequestGenerator> _logger;
        private readonly Icapki2Executor _icapki2;
        private readonly IWindowService _windowService;

        #region Static classes
        /// <summary>
        /// Static, so one lock covers every instance.
        /// </summary>
        private static readonly object _generateContainerNameSynchronizationObject = new();
        #endregion
        public CertificateRequestGenerator(ILogger<CertificateRequestGenerator> logger, Icapki2Executor icapki2, IWindowService windowService)
        {
            _logger = logger;
            _icapki2 = icapki2;
            _windowService = windowService;
        }

        /// <summary>
        /// Generates a new private key and return it's request as a pkcs#10 object.
        /// </summary>
        /// <param name="keyInfo">information about the new key</param>
        /// <param name="data">subject information</param>
        /// <param name="requestedExtensions">requested certificate extensions</param>
        /// <returns>PKCS#10 object in a string</returns>
        /// <exception cref="NullValueException"></exception>
        public async Task<string> GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions)
        {
            _logger.LogInformation("GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions)");
            _logger.LogDebug(@"keyInfo: {k}
data: {d}
requestedExtensions: {ext}", keyInfo.ToJson(), data.ToJson(), requestedExtensions?.ToJson());

            //Generating private key
            await GeneratePrivateKeyAsync(keyInfo);

            //Generating request
            return await GenerateRequestAsync(keyInfo, data, requestedExtensions);
        }

        /// <summary>
        /// Generates request from the given data
        /// </summary>
        /// <param name="keyInfo">information about the new key</param>
        /// <param name="data">subject information</param>
        /// <param name="requestedExtensions">requested certificate extensions</param>
        /// <returns>PKCS#10 object in a string</returns>
        /// <exception cref="NullValueException"></exception>
        public async Task<string> GenerateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions)
        {
            _logger.LogDebug("Creating request");
            _logger.LogDebug("Setting common request info");
            // The consent value is passed only when AddICAConsentVerifyISZR is true. Otherwise the
            // attribute gets null.
            CreateRequestDataBuilder builder = new CreateRequestDataBuilder()
                .SetProviderName(keyInfo.ProviderName)
                .SetReaderName(keyInfo.ReaderName)
                .SetAttributes(new AttributeModel(keyInfo.SecureStoreCardInfo, keyInfo.EopCardInfo, requestedExtensions,
                        keyInfo.AddICAConsentVerifyISZR == true ? keyInfo.ICAConsentVerifyISZRValue : null))
                .SetKeySpec(keyInfo.KeySpec)
                .SetContainerName(keyInfo.ContainerName)
                .SetSignatureAlgorithmOid(keyInfo.SignatureAlgorithm);

            // Padding applies only to RSA keys. A padding set on an ECC key is ignored.
            if(keyInfo.KeyGenAlgorithm == KeyGenAlgorithm.Rsa && keyInfo.Padding != null)
            {
                if(keyInfo.Padding != null)
                    builder = builder.SetPadding(keyInfo.Padding.Value);
            }

            _logger.LogDebug("Setting certificate profile info");
            // Subject items are added in collection order, which keeps the caller's sequence.
            foreach (var item in data)
            {
                builder.AddSubjectItem(new SubjectModel(item.OID, item.Data, item.Type));
            }

            _logger.LogDebug("Building ICAPKI2 request object");
            var createRequestData = builder.Build();
            var request = await _icapki2.CreateRequestAsync(createRequestData);
            
            _logger.LogInformation("GenerateCertificateRequestAsync(KeyInfo keyInfo, X509NameCollection data, RequestedExtensionsModel requestedExtensions) - OK");
            return request;
        }

        /// <summary>
        /// Generates a new private key using the given KeyInfo
        /// </summary>
        /// <param name="keyInfo">information about the new key</param>
        /// <exception cref="NullValueException"></exception>
        /// <exception cref="Icapki2Exception"></exception>
        /// <exception cref="System.DllNotFoundException"></exception>
        public async Task GeneratePrivateKeyAsync(KeyInfo keyInfo)
        {
            _logger.LogDebug("Building CreateKeyData");
            CreateKeyData createKeyData = new CreateKeyDataBuilder()
                .SetProviderName(keyInfo.ProviderName)
                .SetReaderName(keyInfo.ReaderName)
                .SetKeyGenAlgorithm(keyInfo.KeyGenAlgorithm)
                .SetKeyGenFlag(keyInfo.KeyGenFlag)
                .SetRsaKeyLength(keyInfo.RsaKeyLength)
                .SetEccCurveOid(keyInfo.EccCurveAlgorithmOid)
                .SetContainerName(keyInfo.ContainerName)
                .Build();

            _logger.LogDebug("Creating key");

            // The five-second token only bounds the helper that brings the credential dialog
            // forward. It is started unawaited just before key creation, and CreateKeyAsync itself
            // gets no timeout.
            CancellationTokenSource cts = new CancellationTokenSource();
            cts.CancelAfter(5000);
            _ = Task.Run(() => _windowService.SetCredentialDialogToForeground(cts.Token));

            await _icapki2.CreateKeyAsync(createKeyData);

            _logger.LogDebug("Key created");
        }

        /// <summary>
        /// Generates a container name from current time
        /// </summary>
        /// <param name="currentLang">the current language of the app</param>
        /// <param name="isTwins">is the name for an interconnected certificate</param>
        /// <param name="forQc">is the name for a qualified certificate</param>
        /// <returns>the new container name</returns>
        public static string GenerateContainerName(AppLanguage currentLang, bool isTwins = false, bool forQc = true)
        {
            // The lock serializes callers, but names change only once per second, so two calls in
            // the same second give the same name.
            lock (_generateContainerNameSynchronizationObject)
            {
                if (isTwins)
                    return $"Twins{(forQc ? "QC" : "SC")} {DateTime.Now:dd/MM/yyyy HH:mm:ss}";

                // Despite its name, this is the leading word of the name: "Object" for English,
                // otherwise "Objekt". forQc has no effect here.
                string separator = currentLang == AppLanguage.en ? "Object" : "Objekt";
                return $"{separator} {DateTime.Now:dd/MM/yyyy HH:mm:ss}";
            }
        }
    }
}
