/*
 * Low-level BICA REST client. Init takes the base URL and API key, and the two lookups are keyed
 * by the certificate serial number in decimal form.
 */
using QuariZo.Shared.Services.BicaRestConnection.Agreement;
using QuariZo.Shared.Services.BicaRestConnection.CertHolder;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.BicaRestConnection {
	public interface IBicaRestClient {
		string BaseUrl { get; }

		void Init(string baseUrl, string apiKey);

		Task<GetCertholderInfoResp> GetCertHolderInfoAsync(string certSerialNumberDec);
		Task<GetChangeKeyAlgorithmAgreementResp> GetChangeKeyAlgorithmAgreementAsync(string certSerialNumberDec);
	}
}
