/*
 * Lists request kinds as opaque codes; None comes first, so it is the default value of an unset
 * field.
 */
namespace QuariZo.Shared.Models.Request
{
    public enum RequestTypes
    {
        None,
        Q_PE_CZ,
        Q_PE_SK,
        Q_ES_CZ,
        Q_ES_SK,
        Q_TW_CZ,
        Q_MA_SK,
        Q_TW_SK,
        S_PE,
        S_TW,
        S_EID,
        S_SE,
        S_SS,
        SSL,
        S_SSL_SV,
        S_SSL_DV,
        Q_WEBL_CZ,
        Q_WEBL_CZ_PSD2,
        Q_ES_CZ_PSD2
    }
}
