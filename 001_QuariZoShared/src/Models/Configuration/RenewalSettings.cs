using System.ComponentModel;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// Values are nullable so a missing property keeps the current setting when files are merged.
    /// </summary>
    public sealed class Renewal
    {
        /// <summary>
        /// Display button and option to renew certificate when connected to application
        /// </summary>
        [JsonProperty]
        [DefaultValue(true)]
        public bool? AllowRenewal { get; set; }

        /// <summary>
        /// Sign renew request when application is connected by smart card user certificate
        /// </summary>
        [JsonProperty]
        [DefaultValue(true)]
        public bool? SignRenewalRequest { get; set; }

        /// <summary>
        /// Client will have checked sendCertInZipChbx by default
        /// </summary>
        [JsonProperty]
        [DefaultValue(true)]
        public bool? SendCertInZipDefault { get; set; }

        /// <summary>
        /// Contains URLs of services that handle renewal proccess.
        /// </summary>
        [JsonProperty]
        public Renreq3 RenewalScript { get; set; }
    }

    /// <summary>
    /// Holds one set of service addresses per environment.
    /// </summary>
    public sealed class Renreq3
    {
        /// <summary>
        /// Prod URLs.
        /// </summary>
        [JsonProperty]
        public Url Prod { get; set; }

        /// <summary>
        /// Test URLs.
        /// </summary>
        [JsonProperty]
        public Url Test { get; set; }

        /// <summary>
        /// Dev URLs.
        /// </summary>
        [JsonProperty]
        public Url Dev { get; set; }
    }

    public sealed class Url
    {
        /// <summary>
        /// URL to the Sica service.
        /// </summary>
        [JsonProperty("SICA")]
        public string Sica { get; set; }

        /// <summary>
        /// URL to the Qica service.
        /// </summary>
        [JsonProperty("QICA")]
        public string Qica { get; set; }
    }
}
