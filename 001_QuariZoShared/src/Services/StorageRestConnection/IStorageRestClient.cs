/*
 * Storage REST client that posts a signed JWT request body for a renewal request id and CA type.
 */
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.StorageRestConnection {
	public interface IStorageRestClient {
		string BaseUrl { get; }

		void Init(string baseUrl, string apiKey);

		Task PostRenewalKeyAlgChangeAgreementAsync(string requestId, CaType caType, string reqBodyJwtSignedToken);
	}
}
