/*
 * Maps an email-check answer: a Status element read into EmailCheckStatus, and an optional
 * CheckTimeTo date.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Answers.EmailCheck
{
    public class EmailIsCheckedResp
    {
        [XmlElement("Status")]
        public EmailCheckStatus Status { get; set; }

        [XmlElement("CheckTimeTo")]
        public DateTime? CheckTimeTo { get; set; }
    }
}
