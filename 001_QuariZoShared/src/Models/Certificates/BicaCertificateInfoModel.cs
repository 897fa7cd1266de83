/*
 * Certificate details that IBicaRestService.GetRenewalInfoAboutCertificateAsync returns: billing
 * type, paying parent id, renewal algorithm rule, language and device flag.
 */
using QuariZo.Shared.Services.BicaRestConnection.CertHolder;

namespace QuariZo.Shared.Models.Certificates;

public class BicaCertificateInfoModel {
	public string BicaBillingType { get; set; }
	public int PayParentId { get; set; }
	public RenewalAlgorithmChangeType RenewalAlgorithmChangeRule { get; set; }
	public string CommunicationLanguage { get; set; }
	public bool IsOnQcsdDevice { get; set; }
}
