/*
 * Pairs a regex pattern string with a localized error message. The parameterless constructor
 * starts ErrMessage as a new XmlLocalizedString rather than null, and Regex starts null.
 */
using QuariZo.Shared.Models.Language;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    public class ValidationModel
    {
        public ValidationModel()
        {
            ErrMessage = new XmlLocalizedString();
        }

        public ValidationModel(string regex, XmlLocalizedString errMessage)
        {
            Regex = regex;
            ErrMessage = errMessage;
        }

        [JsonProperty]
        public string Regex { get; set; }

        [JsonProperty]
        public XmlLocalizedString ErrMessage { get; set; }
    }

}
