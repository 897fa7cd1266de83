/*
 * Maps an answer holding one OtpHexValue element, named after the property.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Answers.EmailCheckCreate
{
    public class EmailCheckCreateResp
    {
        [XmlElement]
        public string? OtpHexValue { get; set; }
    }
}
