/*
 * Shapes the contents of ConfigPaths.json, which NCConfigManager.DeserializeConfigPaths reads into
 * NCConfigPaths. The file has three lists. Their entries tie a request group, a request family or
 * a profile type to a Path string. Family entries also carry a Parameter. Enum values are read
 * through different converters: StringEnumConverter for groups, ProfileTypeConverter for profiles,
 * and the serializer default for families.
 */
using QuariZo.Shared.Utils;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;
using System.Collections.Generic;
using QuariZo.Shared.Models.Request;
using ProfileTypes = QuariZo.Shared.Models.Request.ProfileTypes;

namespace QuariZo.Shared.Models.Configuration
{
    public class NCConfigPaths
    {
        /// <summary>
        /// A list stays null when its key is absent from the JSON, so a reader must check for null
        /// before iterating.
        /// </summary>
        [JsonProperty]
        public List<ReqGroupConfigPath> ReqGroupPaths { get; set; }

        [JsonProperty]
        public List<ReqFamilyConfigPath> ReqFamilyPaths { get; set; }

        [JsonProperty]
        public List<ProfileConfigPath> ProfilePaths { get; set; }
    }

    public class ReqGroupConfigPath
    {
        [JsonProperty]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RequestGroups Type { get; set; }

        [JsonProperty]
        public string Path { get; set; }
    }

    public class ProfileConfigPath 
    {
        [JsonProperty]
        [JsonConverter(typeof(ProfileTypeConverter))]
        public ProfileTypes Type { get; set; }

        [JsonProperty]
        public string Path { get; set; }
    }

    public class ReqFamilyConfigPath
    {     
        [JsonProperty]
        public RequestFamilies Type { get; set; }

        [JsonProperty]
        public string Parameter { get; set; }

        [JsonProperty]
        public string Path { get; set; } 
    }
}
