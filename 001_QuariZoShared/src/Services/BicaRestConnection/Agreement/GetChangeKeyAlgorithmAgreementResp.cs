/*
 * Agreement PDF bytes from the required "pdf" field.
 */
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.BicaRestConnection.Agreement {
	public record GetChangeKeyAlgorithmAgreementResp([property: JsonProperty("pdf", Required = Required.Always)] byte[] Agreement);
}
