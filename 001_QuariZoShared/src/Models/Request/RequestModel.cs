/*
 * Carries everything about one certificate request: its type and profile, key description, subject
 * names, key usages, user data and the PKCS#10 and XML forms. The classification properties at the
 * end are computed from RequestType or ProfileType on each read, so they follow any later change
 * to those values.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Services.CAConnection.Requests.TalnevoRequest;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Models;

namespace QuariZo.Shared.Models.Request
{
    public class RequestModel
    {
        /// <summary>
        /// Type and profile start at None, for which every classification property below is false;
        /// ReqGroup and ReqFamily are not set and keep their enum's default value.
        /// </summary>
        public RequestModel()
        {
            RequestType = RequestTypes.None;
            ProfileType = ProfileTypes.None;
            SetKeyInfoMode = SetKeyInfoModes.Classic;
        }

        #region common properties
        public RequestTypes RequestType { get; set; }
        public ProfileTypes ProfileType { get; set; }
        public string StorageName { get; set; }
        public SetKeyInfoModes SetKeyInfoMode { get; set; }
        public RequestGroups ReqGroup { get; set; }
        public RequestFamilies ReqFamily { get; set; }
        public KeyInfo KeyDetails { get; set; }
        public X509NameCollection ReqItems { get; set; }
        public SubjectAlternativeNameModel San { get; set; }
        /// <summary>
        /// TRUE if requestor needs new certificate in Zip. ZIP is made by backend (old V2-PROXY) and
        /// it is not supported anymore and this value is now ignored
        /// </summary>
        public bool SendCertInZip { get; set; }
        #endregion
        /// <summary>
        /// Fully qualified because the imported KeyInfoModels namespace declares classes with these
        /// same names.
        /// </summary>
        public ICA.NET.ICAPKI2.Models.KeyUsageModel IcaPkiKU { get; set; }
        public ICA.NET.ICAPKI2.Models.ExtendedKeyUsageModel IcaPkiEKU { get; set; }
        public string CertChallengePwd { get; set; }
        public User XmlReqUserData { get; set; }
        public bool? IsIkMpsv { get; set; }
        public string RequestPkcs10 { get; set; }
        public string RequestXml { get; set; }

        /// <summary>
        /// Nine request types; Q_PE_SK, Q_TW_SK and Q_MA_SK are included, so IsSkQualified and
        /// IsSkMandate imply this property.
        /// </summary>
        public bool IsClientReqType => 
            RequestType == RequestTypes.Q_PE_CZ ||
            RequestType == RequestTypes.Q_PE_SK ||
            RequestType == RequestTypes.Q_TW_CZ ||
            RequestType == RequestTypes.Q_MA_SK ||
            RequestType == RequestTypes.Q_TW_SK ||
            RequestType == RequestTypes.S_PE ||
            RequestType == RequestTypes.S_TW ||
            RequestType == RequestTypes.S_EID ||
            RequestType == RequestTypes.S_SS;

        /// <summary>
        /// Shares no type with the client set above, and a type may be in neither, as None is;
        /// every type checked by IsQwac, IsSsl and IsPsd2 is among these nine, so those imply this
        /// property.
        /// </summary>
        public bool IsServerReqType =>
            RequestType == RequestTypes.Q_ES_SK ||
            RequestType == RequestTypes.Q_ES_CZ ||
            RequestType == RequestTypes.SSL ||
            RequestType == RequestTypes.S_SE ||
            RequestType == RequestTypes.S_SSL_SV ||
            RequestType == RequestTypes.S_SSL_DV ||
            RequestType == RequestTypes.Q_WEBL_CZ ||
            RequestType == RequestTypes.Q_WEBL_CZ_PSD2 ||
            RequestType == RequestTypes.Q_ES_CZ_PSD2;

        /// <summary>
        /// Reads only ProfileType; seven profiles count, and None or any other profile gives false.
        /// </summary>
        public bool IsOrganizationProfile =>
            ProfileType == ProfileTypes.LEGAL_ENTITY ||
            ProfileType == ProfileTypes.SELF_EMPLOYED ||
            ProfileType == ProfileTypes.EMPLOYEE ||
            ProfileType == ProfileTypes.MANDATE ||
            ProfileType == ProfileTypes.SERVER ||
            ProfileType == ProfileTypes.SSL_SV ||
            ProfileType == ProfileTypes.RA_OPERATOR;

        public bool IsSkQualified => 
            RequestType == RequestTypes.Q_PE_SK ||
            RequestType == RequestTypes.Q_TW_SK;

        public bool IsSkMandate =>
            RequestType == RequestTypes.Q_MA_SK;

        public bool IsQwac =>
            RequestType == RequestTypes.Q_WEBL_CZ ||
            RequestType == RequestTypes.Q_WEBL_CZ_PSD2;

        /// <summary>
        /// Q_WEBL_CZ_PSD2 is both QWAC and PSD2, while Q_ES_CZ_PSD2 counts as PSD2 only.
        /// </summary>
        public bool IsPsd2 =>
            RequestType == RequestTypes.Q_WEBL_CZ_PSD2 ||
            RequestType == RequestTypes.Q_ES_CZ_PSD2;

        /// <summary>
        /// SSL plus the two S_SSL types; the QWAC types are not counted here.
        /// </summary>
        public bool IsSsl =>
            RequestType == RequestTypes.SSL ||
            RequestType == RequestTypes.S_SSL_SV ||
            RequestType == RequestTypes.S_SSL_DV;
    }
}
