/*
 * Builds the body of a query asking whether an email address is checked: the Email element plus a
 * Subject holding the CommonName.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests.EmailCheck
{
    public class IsEmailCheckedRequestBody 
    {
        [XmlElement("Email")]
        public string? Email { get; set; }

        [XmlElement("Subject")]
        public IsEmailCheckedSubject? Subject { get; set; }
    }

    
    /// <summary>
    /// Nested as the Subject element, with CommonName as its only child.
    /// </summary>
    public class IsEmailCheckedSubject
    {
        [XmlElement("CommonName")]
        public string? CommonName { get; set; }
    }
}
