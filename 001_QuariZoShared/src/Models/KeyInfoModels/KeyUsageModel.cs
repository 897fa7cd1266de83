/*
 * Bindable, JSON-loaded entry for one key usage, naming it under the JSON key "Name" and recording
 * which key algorithms it supports, both written as enum names through StringEnumConverter.
 */
using QuariZo.Shared.Models.Configuration;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.MVVM;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    public class KeyUsageModel : ObservableObject
    {
        private bool? _isUsed;
        private bool? _isVisible;
        private bool? _isEnabled;
        private string _kuTooltipKey;

        [JsonProperty("Name")]
        [JsonConverter(typeof(StringEnumConverter))]
        public KeyUsage KeyUsage { get; set; }

        [JsonProperty]
        [JsonConverter(typeof(StringEnumConverter))]
        public KeyAlgorithms SupportedKeyAlgorithms { get; set; }

        /// <summary>
        /// Nullable flags whose setters raise change notification on each assignment, even of the
        /// same value; the two enum properties above raise none.
        /// </summary>
        [JsonProperty]
        public bool? IsUsed { get => _isUsed; set { _isUsed = value; OnPropertyChanged(); } }

        [JsonProperty]
        public bool? IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(); } }

        [JsonProperty]
        public bool? IsEnabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(); } }

        [JsonIgnore]
        public string KuTooltipKey { get => _kuTooltipKey; set { _kuTooltipKey = value; OnPropertyChanged(); } }
    }
}
