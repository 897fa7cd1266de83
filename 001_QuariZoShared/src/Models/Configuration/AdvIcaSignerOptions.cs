/*
 * Signer settings bound from JSON, each held per environment: licence file name, time-stamp server
 * URL, user name and password.
 */
using QuariZo.Shared.Services.Other;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration {
	public class AdvIcaSignerOptions
	{
		[JsonProperty]
		public EnvSpecificValue LicenceFileName { get; set; }

		[JsonProperty]
		public EnvSpecificValue TsaServerUrl { get; set; }

		[JsonProperty]
		public EnvSpecificValue TsaUserName { get; set; }

		/// <summary>
		/// Bound from the JSON key "TsaPassword", not from the property name.
		/// </summary>
		[JsonProperty("TsaPassword")]
		public EnvSpecificValue TsaPasswordEncrypted { get; set; }
	}
}
