/*
 * Paying parent of a certificate holder, with id, name, identification number and renewal rule;
 * deserialising fails if any of the four fields is missing.
 */
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.BicaRestConnection.CertHolder {
	/// <summary>
	/// "renewalAlg" goes through a custom converter instead of default enum parsing.
	/// </summary>
	public record CertHolderPayParent(
		[property: JsonProperty("id", Required = Required.Always)] int Id,
		[property: JsonProperty("name", Required = Required.Always)] string Name,
		[property: JsonProperty("ntr", Required = Required.Always)] string NationalIdentificationNumber,
		[property: JsonProperty("renewalAlg", Required = Required.Always)]
		[property: JsonConverter(typeof(JsonConverters.RenewalAlgorithmChangeTypeConverter))]
		RenewalAlgorithmChangeType RenewalAlgorithmChangeBehaviour);
}
