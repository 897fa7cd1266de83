using ICA.NET.Extensions;
using QuariZo.Shared.Models.Configuration;
using System;

namespace QuariZo.Shared.Services.Other
{
	/// <summary>
	/// Upgrade settings
	/// </summary>
	public class UpgradeSettings
	{
		/// <summary>
		/// Is upgrade enabled
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Upgrade distribution ID
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public string DistributionID { get; set; }

		/// <summary>
		/// Service URLs. Varies between dev, test and production environments
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public ServiceUrls UpgradeURL { get; set; }
	}

	/// <summary>
	/// Service urls
	/// </summary>
	public class ServiceUrls
	{
		/// <summary>
		/// Gets or sets URL of DEV webservice
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public string Dev { get; set; }

		/// <summary>
		/// Gets or sets URL of TEST webservice
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public string Test { get; set; }

		/// <summary>
		/// Gets or sets URL of PROD webservice
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		public string Prod { get; set; }

		/// <summary>
		/// Gets URL for given environment (<paramref name="env"/>)
		/// </summary>
		/// <param name="env">Environment</param>
		/// <returns>URL for given environment</returns>
		public string GetUrlForEnvironment(AppEnvironment env) => env switch
		{
			AppEnvironment.Dev => Dev,
			AppEnvironment.Test => Test,
			_ => Prod,
		};
	}
}
