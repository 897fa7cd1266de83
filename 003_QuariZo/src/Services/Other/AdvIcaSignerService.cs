/*
 * Produces timestamped electronic signatures with the AdvIcaSigner2NET Signer: detached CAdES
 * signatures over arbitrary bytes and PAdES signatures on PDF documents. InitAsync must run first.
 * It loads the licence file for the chosen environment, builds the Signer and the timestamp
 * authority options, and records which environment they belong to. Both signing methods check that
 * state and validate their input. They then create a basic signature and add a TSA timestamp in a
 * second step, all on a thread pool thread. A later InitAsync replaces the Signer, so only one
 * environment is served at a time.
 */
using AdvIcaSigner2NET;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Other;
using Microsoft.Extensions.Logging;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace QuariZo.Services.Other
{
    public class AdvIcaSignerService : IDocumentSignService
    {
        private readonly ILogger<AdvIcaSignerService> _logger;
        private readonly FileProvider _fileProvider;

        /// <summary>
        /// Null until InitAsync sets it; ThrowIfNotInitialized and IsSignerInitialized both test
        /// for that.
        /// </summary>
        private Signer _signer;
        private TsaOptions _tsaOptions;

        /// <summary>
        /// Environment of the last completed InitAsync, compared by IsSignerInitialized so callers
        /// can tell whether another InitAsync is needed for a different environment.
        /// </summary>
        private AppEnvironment _initEnvironment;

        public AdvIcaSignerService(
            ILogger<AdvIcaSignerService> logger,
            FileProvider fileProvider)
        {
            _logger = logger;
            _fileProvider = fileProvider;
        }

        public async Task InitAsync(AppEnvironment env, AdvIcaSignerOptions signerOptions)
        {
            _logger.LogInformation("Initializing AdvIcaSignerService for environment {Env}", env);

            // Read from file
            string licenceFileName = signerOptions.LicenceFileName.GetValueForEnvironment(env);
            var licenceData = await _fileProvider.ReadAllFileBytesAsync(licenceFileName, true);

            // Init
            LicenseVerifyEnvironment liceneEnv = env switch
            {
                AppEnvironment.Prod => LicenseVerifyEnvironment.Client,
                AppEnvironment.Test => LicenseVerifyEnvironment.Client,
                _ => LicenseVerifyEnvironment.Test
            };

            // Prod and Test both map to LicenseVerifyEnvironment.Client and any other
            // AppEnvironment value maps to Test, so a Prod call builds the Signer with Client. The
            // Signer constructor runs on the thread pool.
            _signer = await Task.Run(() => new Signer(licenceData, liceneEnv));
            // The TSA password is kept encrypted in the options and decrypted here. If this throws
            // on a first call, _tsaOptions stays null and the service still counts as
            // uninitialised.
            _tsaOptions = new TsaOptions(
                signerOptions.TsaUserName.GetValueForEnvironment(env),
                Shared.Utils.AesUtils.DecryptTalnevoAes(signerOptions.TsaPasswordEncrypted.GetValueForEnvironment(env)),
                signerOptions.TsaServerUrl.GetValueForEnvironment(env)
            );
            // Recorded last, only after both the Signer and the TSA options exist.
            _initEnvironment = env;
        }

        public bool IsSignerInitialized(AppEnvironment env)
        {
            // Both objects must be present; a matching environment alone does not count as
            // initialised.
            if (_signer == null || _tsaOptions == null)
                return false;

            return _initEnvironment == env;
        }

        public async Task<byte[]> SignCadesTAsync(byte[] dataToSign, X509Certificate2 signingCertificate)
        {
            ThrowIfNotInitialized();

            // Logging runs before validation, so the null-conditional fallbacks stop a null
            // certificate from throwing here; it is rejected just below.
            _logger.LogInformation(
                "Signing data with CAdES-T with certificate {CertSN} valid to {CertValidity}",
                signingCertificate?.SerialNumber ?? "NULL",
                signingCertificate?.NotAfter ?? DateTime.MinValue
            );

            if (dataToSign == null || dataToSign.Length == 0)
                throw new ArgumentException("Data to sign cannot be null or empty", nameof(dataToSign));

            // A certificate without a private key cannot produce a signature, so it is refused
            // before any Signer call.
            if (signingCertificate == null || !signingCertificate.HasPrivateKey)
                throw new ArgumentException("Signing certificate is null or does not have a private key", nameof(signingCertificate));

            byte[] cadesTSignature = await Task.Run(() =>
            {
                byte[] cadesSignature = _signer.SignCadesDetachedBB(dataToSign, signingCertificate);
                // The timestamp step is given the original data again, because a detached CAdES
                // signature does not contain the signed content.
                byte[] cadesTSignature = _signer.AddTimeStampToCadesDetachedBB(cadesSignature, dataToSign, _tsaOptions);
                return cadesTSignature;
            });

            _logger.LogInformation("CAdES-T signature succesfully creaated");
            return cadesTSignature;
        }

        public async Task<byte[]> SignPdfWithPadesTAsync(byte[] dataToSign, X509Certificate2 signingCertificate)
        {
            ThrowIfNotInitialized();

            _logger.LogInformation(
                "Signing PDF document with PAdES-T with certificate {CertSN} valid to {CertValidity}",
                signingCertificate?.SerialNumber ?? "NULL",
                signingCertificate?.NotAfter ?? DateTime.MinValue
            );

            if (dataToSign == null || dataToSign.Length == 0)
                throw new ArgumentException("Data to sign cannot be null or empty", nameof(dataToSign));

            if (signingCertificate == null || !signingCertificate.HasPrivateKey)
                throw new ArgumentException("Signing certificate is null or does not have a private key", nameof(signingCertificate));

            byte[] pdfSignature = await Task.Run(() =>
            {
                byte[] pdfPadesSignature = _signer.SignPDFPadesBB(dataToSign, signingCertificate);
                // For PAdES the timestamp is added to the already signed PDF, so no separate data
                // argument is passed.
                byte[] pdfPadesTSignature = _signer.AddTimeStampToPDFPadesBB(pdfPadesSignature, _tsaOptions);
                return pdfPadesTSignature;
            });

            _logger.LogInformation("PDF document signed successfully with PAdES-T");
            return pdfSignature;
        }

        /// <summary>
        /// StackTraceHidden leaves this helper's frame out of stack traces, so the exception
        /// appears to come from the public method that called it.
        /// </summary>
        [System.Diagnostics.StackTraceHidden]
        private void ThrowIfNotInitialized()
        {
            // The Signer is checked first, so a service that never ran InitAsync reports this
            // message rather than the TSA one.
            if (_signer == null)
                throw new InvalidOperationException("AdvIcaSignerService is not initialized. Call InitAsync() before using the service.");

            if (_tsaOptions == null)
                throw new InvalidOperationException("TSA options are not initialized. Call InitAsync() before using the service.");
        }
    }
}
