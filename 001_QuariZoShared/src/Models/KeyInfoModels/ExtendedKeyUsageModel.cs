/*
 * Bindable, JSON-loaded entry for one extended key usage, carrying nullable used, visible and
 * enabled flags whose setters raise change notification on every assignment, even of an unchanged
 * value.
 */
using QuariZo.Shared.Models.Configuration;
using ICA.NET.MVVM;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    public class ExtendedKeyUsageModel : ObservableObject
    {
        private bool? _isUsed;
        private bool? _isVisible;
        private bool? _isEnabled;
        private string _ekuTooltipKey;

        /// <summary>
        /// Read from and written to the JSON key "Name" as the enum member's name rather than its
        /// number; this setter raises no change notification.
        /// </summary>
        [JsonProperty("Name")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ExtendedKeyUsages Eku { get; set; }

        [JsonProperty]
        public bool? IsUsed { get => _isUsed; set { _isUsed = value; OnPropertyChanged(); } }

        [JsonProperty]
        public bool? IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(); } }

        [JsonProperty]
        public bool? IsEnabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(); } }

        [JsonIgnore]
        public string EkuTooltipKey { get => _ekuTooltipKey; set { _ekuTooltipKey = value; OnPropertyChanged(); } }
    }
}
