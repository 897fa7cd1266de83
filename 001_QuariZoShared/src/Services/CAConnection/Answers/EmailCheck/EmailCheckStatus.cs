/*
 * Maps the status strings in CA XML answers to enum values through their XmlEnum names.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Answers.EmailCheck;

public enum EmailCheckStatus
{
    [XmlEnum("not_need")]
    NotNeed,
    
    [XmlEnum("not_found")]
    NotFound,
    
    [XmlEnum("not_checked")]
    NotChecked,
    
    [XmlEnum("checked")]
    Checked
}
