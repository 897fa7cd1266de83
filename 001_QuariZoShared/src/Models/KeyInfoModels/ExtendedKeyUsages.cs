/*
 * Five extended key usage names, numbered 0 to 4 in declaration order.
 */
namespace QuariZo.Shared.Models.KeyInfoModels
{
    public enum ExtendedKeyUsages
    {
        TlsWebServerAuth,
        TlsWebClientAuth,
        EmailProtection,
        MsSmartCardLogon,
        MsDocumentSigning
    }
}
