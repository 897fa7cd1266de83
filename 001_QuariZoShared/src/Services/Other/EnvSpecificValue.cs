/*
 * Holds one value for each environment, loaded from JSON, and picks the value for a given
 * AppEnvironment.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.Other
{
    public class EnvSpecificValue
    {
        [JsonProperty]
        public string? Dev { get; set; }

        [JsonProperty]
        public string? Test { get; set; }

        [JsonProperty]
        public string? Prod { get; set; }

        /// <summary>
        /// Only Dev and Test are matched. Null or any other value falls through to Prod, so a null
        /// environment returns the Prod value.
        /// </summary>
        public string? GetValueForEnvironment(AppEnvironment? env) 
            => env switch
            {
                AppEnvironment.Dev => Dev,
                AppEnvironment.Test => Test,
                _ => Prod,
            };
    }
}
