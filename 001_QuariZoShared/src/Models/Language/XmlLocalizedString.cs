/*
 * Three-language text (Czech, Slovak, English) that can be filled from a resource key or set
 * directly, with a bindable Value holding the text for the current language. Assigning ResourceKey
 * looks the key up and copies any cz, sk and en entries found; UpdateValue must then be called to
 * publish the chosen text, since changing the three texts alone never updates Value.
 */
using QuariZo.ResxProvider;
using QuariZo.Shared.Models.Configuration;
using ICA.NET.MVVM;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Language
{
    public class XmlLocalizedString : ObservableObject
    {
        private string _resourceKey;
        private string _value;

        public XmlLocalizedString() { }

        public XmlLocalizedString(string cz, string sk, string en)
        {
            Cz = cz;
            Sk = sk;
            En = en;
        }

        #region JSON string and class
        /// <summary>
        /// Klic, na zaklade ktereho se dotahne z config souboru hodnota pro CZ, SK a EN:
        /// {"resourceKey": "ModeBasic", "cz": "Z√°kladn√≠" ... atd.}
        /// </summary>
        [JsonProperty]
        public string ResourceKey
        {
            get { return _resourceKey; }
            set
            {
                _resourceKey = value;

                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                // A blank key or a null dictionary leaves the three texts untouched; a dictionary
                // lacking some entries overwrites only those it has, e.g. one holding only "en"
                // keeps the existing Cz and Sk.
                var dict = ResxUtils.GetLocalizedResource(value);
                if (dict == null)
                {
                    return;
                }

                if (dict.ContainsKey("cz"))
                {
                    Cz = dict["cz"];
                }
                if (dict.ContainsKey("sk"))
                {
                    Sk = dict["sk"];
                }
                if (dict.ContainsKey("en"))
                {
                    En = dict["en"];
                }
            }
        }

        [JsonProperty("cz")]
        public string Cz { get; set; }
        [JsonProperty("sk")]
        public string Sk { get; set; }
        [JsonProperty("en")]
        public string En { get; set; }

        [JsonIgnore]
        public string Value
        {
            get { return _value; }
            private set { _value = value; OnPropertyChanged(); }
        }

        public void UpdateValue(AppLanguage lang)
        {
            // Any language other than en or sk falls back to the Czech text.
            switch (lang)
            {
                case AppLanguage.en: Value = En; break;
                case AppLanguage.sk: Value = Sk; break;
                default: Value = Cz; break;
            }
        }
        #endregion

        /// <summary>
        /// Compares only the three texts, ignoring ResourceKey and Value; Equals and GetHashCode
        /// are not overridden here, so Equals and hashed collections still compare by reference.
        /// </summary>
        public static bool operator ==(XmlLocalizedString x, XmlLocalizedString y)
        {
            if (x is null || y is null)
                return ReferenceEquals(x, y);
            return x.Cz == y.Cz && x.Sk == y.Sk && x.En == y.En;
        }

        public static bool operator !=(XmlLocalizedString x, XmlLocalizedString y)
        {
            return !(x == y);
        }
    }
}
