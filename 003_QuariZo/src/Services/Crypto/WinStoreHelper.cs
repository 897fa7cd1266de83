/*
 * Looks up a certificate by thumbprint in the current user's personal (My) certificate store,
 * optionally adding it first, and removes every store entry that matches a certificate's
 * thumbprint. Each method opens its own store inside Task.Run, so the blocking store work runs on
 * a thread pool thread. The using declaration disposes the store when the delegate ends. The two
 * calls share no state beyond the logger.
 */
using QuariZo.Shared.Services.Crypto;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace QuariZo.Services.Crypto
{
    public class WinStoreHelper : ICertificateStoreHelper
    {
        private readonly ILogger<WinStoreHelper> _logger;

        public WinStoreHelper(ILogger<WinStoreHelper> logger)
        {
            _logger = logger;
        }

        public Task<X509Certificate2?> GetCertificateFromStoreAsync(X509Certificate2 certificate, bool installIfNotFound = true)
        {
            return Task.Run(() =>
            {
                using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // Write access is requested only when the method may have to add the certificate;
                // a lookup-only call opens the store read-only.
                OpenFlags openFlags = installIfNotFound ? OpenFlags.ReadWrite : OpenFlags.ReadOnly;

                _logger.LogInformation("Opening windows certificate store {StoreName} in location {StoreLocation} with flags {OpenFlags}",
                    StoreName.My, StoreLocation.CurrentUser, openFlags);
                store.Open(openFlags);

                // The false argument turns validOnly off, so expired or otherwise invalid
                // certificates still match on thumbprint alone.
                X509Certificate2Collection storeCollection = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);

                if (storeCollection.Count == 0 && installIfNotFound == true)
                {
                    _logger.LogInformation("Certificate not found in store, installing...");
                    store.Add(certificate);
                    _logger.LogInformation("Certificate installed, searching again...");

                    // The search is run again after Add so that the result comes from the store's
                    // own listing.
                    storeCollection = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);
                }
                _logger.LogInformation("Certificate search completed, found {FoundCount} certificates. Closing store", storeCollection.Count);

                // With several matches only the first is returned; null means nothing matched and,
                // when installIfNotFound is false, nothing was added.
                return storeCollection.Count > 0 ? storeCollection[0] : null;
            });
        }

        public Task RemoveCertificateAsync(X509Certificate2 certificate)
        {
            return Task.Run(() =>
            {
                using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

                _logger.LogInformation("Opening windows certificate store {StoreName} in location {StoreLocation} with flags {OpenFlags}",
                    StoreName.My, StoreLocation.CurrentUser, OpenFlags.ReadWrite);
                store.Open(OpenFlags.ReadWrite);

                X509Certificate2Collection storeCollection = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);
                // With no match the method returns without changing the store and without
                // throwing.
                if (storeCollection.Count == 0)
                {
                    _logger.LogInformation("Certificate not found in store, nothing to remove.");
                    return;
                }

                _logger.LogInformation("Removing certificate from store...");
                // Every certificate carrying the thumbprint is removed, not only the first one
                // found.
                foreach (var certToRemove in storeCollection)
                {
                    store.Remove(certToRemove);
                }
                _logger.LogInformation("Certificate(s) removed successfully.");
            });
        }
    }
}
