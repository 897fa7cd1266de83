/*
 * Certificate entry of a holder response: "sn" and "type" must be present, and "qscd" is false
 * when missing.
 */
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.BicaRestConnection.CertHolder {
	public record CertHolderCertificate(
		[property: JsonProperty("sn", Required = Required.Always)] string SerialNumberDec,
		[property: JsonProperty("type", Required = Required.Always)] string BillingType,
		[property: JsonProperty("qscd")] bool IsQcsd);
}
