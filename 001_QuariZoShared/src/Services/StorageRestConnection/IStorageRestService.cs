/*
 * Storage service that builds a JWT request body from the renewal certificate, its private-key
 * copy, BICA info and the agreement, then posts it under a request id with a qualified flag.
 */
using QuariZo.Shared.Models.Certificates;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.StorageRestConnection {
	public interface IStorageRestService {
		Task PostRewewaAlgorithmChangeAgreementAsync(string requestId, bool isQualified, string requestBodyJwt);
		Task<string> CreateRenewalAlgorithmChangeBodyAsync(
			CertificateModel renewalCertificate,
			X509Certificate2 renewalCertWithPrivKey,
			BicaCertificateInfoModel certInfoFromBica,
			CertificateAgreement agreement);
	}
}
