/*
 * Document signer that is initialised per environment from AdvIcaSignerOptions and produces
 * PAdES-T signed PDFs and CAdES-T signatures with a given certificate.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using QuariZo.Shared.Models.Configuration;

namespace QuariZo.Shared.Services.Other {
	public interface IDocumentSignService {
		bool IsSignerInitialized(AppEnvironment env);
		Task<byte[]> SignPdfWithPadesTAsync(byte[] dataToSign, X509Certificate2 signingCertificate);
		Task<byte[]> SignCadesTAsync(byte[] dataToSign, X509Certificate2 signingCertificate);
		Task InitAsync(AppEnvironment env, AdvIcaSignerOptions signerOptions);
	}
}
