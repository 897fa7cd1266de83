/*
 * Maps a response payload carrying one ReqID element, typed by RequestID.
 */
using System.Xml.Serialization;
using QuariZo.Shared.Services.CAConnection.Answers.ICARenewalAnswer;

namespace QuariZo.Shared.Services.CAConnection.Answers.DORTELORRenewalAnswer
{
    public class RenewCertResp
    {
        [XmlElement(ElementName = "ReqID")]
        public RequestID? ReqID { get; set; }
    }
}
