/*
 * Pages the navigation manager switches between. None = 0 is the default, and values follow
 * declaration order, so inserting a member renumbers every later one.
 */
namespace QuariZo.Shared.Models.Navigation
{
    public enum PageNames
    {
        None,
        SelectRequestType,
        SetProfile,
        SetReqInfoPersonal,
        SetReqInfoServer,
        SetReqInfoPseudonym,
        SetKeyInfo,
        SummaryReqInfo,
        SaveRequest,
        RenewalSelectCertificate,
        RenewalCreateRequest,
        RenewalFinishRenewal,
        SendExistingRequest,
        SendLog
    }
}
