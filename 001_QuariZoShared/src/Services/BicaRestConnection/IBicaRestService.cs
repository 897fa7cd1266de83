/*
 * Higher-level BICA service that returns a certificate's renewal info as a model and its key
 * algorithm change agreement as raw bytes.
 */
using QuariZo.Shared.Models.Certificates;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.BicaRestConnection {
	public interface IBicaRestService {
		Task<BicaCertificateInfoModel> GetRenewalInfoAboutCertificateAsync(string certSerialNumberDec);
		Task<byte[]> GetKeyChangeAlgorithmAgreementAsync(string certSerialNumberDec);
	}
}
