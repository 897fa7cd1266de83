using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuariZo.Shared.Models.Language;
using ICA.NET.MVVM;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// One form field as the configuration describes it: its value and header, whether it is
    /// required, enabled and visible, and the rules its value must match. Every configurable member
    /// is nullable, so FieldGroupBaseModel copies only what a loaded file sets.
    /// </summary>
    public class GenericField<T> : ObservableObject, IDataErrorInfo
    {
        private T _value;
        private bool? _isRequired;
        private bool? _isEnabled;
        private bool? _isVisible;
        private bool? _validationEnabled;
        private readonly XmlLocalizedString _requiredMessage = new XmlLocalizedString { ResourceKey = "Validation_FieldIsRequired" };

        [JsonProperty]
        public T Value
        {
            get => _value;
            set { _value = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        [JsonProperty]
        public XmlLocalizedString? Header { get; set; }

        [JsonProperty]
        public bool? IsRequired
        {
            get => _isRequired;
            set { SetProperty(ref _isRequired, value); OnPropertyChanged(nameof(Value)); }
        }

        [JsonProperty]
        public bool? IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        [JsonProperty]
        public bool? IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        /// <summary>
        /// False hides every error until the page asks for validation.
        /// </summary>
        [JsonProperty]
        public bool? ValidationEnabled
        {
            get => _validationEnabled;
            set { SetProperty(ref _validationEnabled, value); OnPropertyChanged(nameof(Value)); }
        }

        [JsonProperty]
        public List<ValidationModel>? Validations { get; set; }

        /// <summary>
        /// Null while the field is not validated (validation off or the field hidden).
        /// </summary>
        [JsonIgnore]
        public bool? IsValid => ValidationEnabled == false || IsVisible == false ? null : string.IsNullOrEmpty(Validate());

        [JsonIgnore]
        public string Error => this[nameof(Value)];

        [JsonIgnore]
        public string this[string columnName] =>
            columnName == nameof(Value) && IsValid == false ? Validate() : string.Empty;

        public void UpdateLanguage(AppLanguage lang)
        {
            Header?.UpdateValue(lang);
            _requiredMessage.UpdateValue(lang);
            Validations?.ForEach(x => x.ErrMessage?.UpdateValue(lang));
            OnPropertyChanged(nameof(Value));
        }

        /// <summary>
        /// Tells bound views to read the value, and its errors, again.
        /// </summary>
        public void RefreshValue()
        {
            OnPropertyChanged(nameof(Value));
        }

        /// <summary>
        /// Sets a property by name from its text form, as configuration conditions give it. An
        /// unknown property or a text that does not convert is ignored.
        /// </summary>
        public void TrySetVal(string propertyName, string value)
        {
            var prop = GetType().GetProperty(propertyName);
            if (prop == null || !prop.CanWrite)
            {
                return;
            }

            var target = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            try
            {
                var converted = value == null ? null : TypeDescriptor.GetConverter(target).ConvertFromInvariantString(value);
                prop.SetValue(this, converted);
            }
            catch (Exception ex) when (ex is NotSupportedException || ex is FormatException || ex is ArgumentException)
            {
            }
        }

        private string Validate()
        {
            var text = Value?.ToString();
            if (string.IsNullOrWhiteSpace(text))
            {
                return IsRequired == true ? _requiredMessage.Value ?? _requiredMessage.Cz : string.Empty;
            }

            var failed = Validations?.FirstOrDefault(x => !string.IsNullOrEmpty(x.Regex) && !System.Text.RegularExpressions.Regex.IsMatch(text, x.Regex));
            return failed == null ? string.Empty : failed.ErrMessage?.Value ?? failed.ErrMessage?.Cz ?? failed.Regex;
        }
    }
}
