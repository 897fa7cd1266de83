/*
 * Finds a certificate in a certificate store, installing it when it is absent unless told not to,
 * and removes certificates from the store.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.Crypto {
	public interface ICertificateStoreHelper {
		Task<X509Certificate2> GetCertificateFromStoreAsync(X509Certificate2 certificate, bool installIfNotFound = true);
		Task RemoveCertificateAsync(X509Certificate2 certificate);
	}
}
