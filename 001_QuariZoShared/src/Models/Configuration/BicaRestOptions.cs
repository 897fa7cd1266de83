/*
 * Per-environment URL and API key settings for the BICA and storage REST connections.
 */
using QuariZo.Shared.Services.Other;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration {
	public class BicaRestOptions {
		public EnvSpecificValue Url { get; set; }

		/// <summary>
		/// Read from the JSON key "ApiKey", so renaming the property leaves the configuration key
		/// unchanged.
		/// </summary>
		[JsonProperty("ApiKey")]
		public EnvSpecificValue ApiKeyEncrypted { get; set; }
	}

	public class StorageRestOptions
	{
		[JsonProperty]
		public EnvSpecificValue Url { get; set; }

		[JsonProperty("ApiKey")]
		public EnvSpecificValue ApiKeyEncrypted { get; set; }
	}
}
