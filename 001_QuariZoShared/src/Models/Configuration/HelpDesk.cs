using QuariZo.Shared.Models.Language;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// Where the help-desk diagnostic archive is sent, and the texts of its e-mail and save dialog.
    /// </summary>
    public class HelpDesk
    {
        [JsonProperty]
        public string Email { get; set; }

        [JsonProperty]
        public XmlLocalizedString EmailSubject { get; set; }

        [JsonProperty]
        public XmlLocalizedString EmailBody { get; set; }

        [JsonProperty]
        public XmlLocalizedString SaveFileDialogFilter { get; set; }
    }
}
