/*
 * Defines a fixed catalogue of string keys, one public const per entry, where each constant's
 * value spells out its own identifier exactly. Callers write StrKeys.Name instead of typing the
 * literal, so a misspelt key fails at compile time rather than at run time. Nothing here looks
 * anything up or holds state. The class only supplies key strings, and the order of its members
 * has no effect on behaviour.
 */
namespace QuariZo.ResxProvider.Strings;

/// <summary>
/// The class is static, so it cannot be instantiated and only groups the constants. Because each
/// member is const, every use is compiled into the calling assembly as a literal. Editing a value
/// here does not reach an assembly already built against it until that assembly is rebuilt. Const
/// also lets these keys appear in attribute arguments and switch case labels, which a static
/// readonly field would not allow. Since every value equals its name, nameof(StrKeys.X) gives the
/// same text as StrKeys.X.
/// </summary>
public static class StrKeys
{
	/// <summary>
	/// A C# identifier may not start with a digit, so these keys begin with an underscore and use
	/// underscores between the number groups. The value starts with that underscore too. The string
	/// held is the whole identifier text, not text that begins with a digit, so code comparing
	/// against a bare number string will not match it.
	/// </summary>
	public const string _1_3_6_1_4_1_311_10_3_12 = "_1_3_6_1_4_1_311_10_3_12";
	public const string _1_3_6_1_4_1_311_60_2_1_3 = "_1_3_6_1_4_1_311_60_2_1_3";
	public const string _1_3_6_1_5_5_7_3_2 = "_1_3_6_1_5_5_7_3_2";
	public const string _1_3_6_1_5_5_7_3_4 = "_1_3_6_1_5_5_7_3_4";
	/// <summary>
	/// This group follows the same pattern: underscore-prefixed digit groups, with the value equal
	/// to the name. Keys that share a prefix, such as _2_5_4_4, _2_5_4_42, _2_5_4_43 and _2_5_4_44,
	/// are separate entries. Under whole-string equality none of them matches another, so each
	/// needs its own constant.
	/// </summary>
	public const string _2_5_4_10 = "_2_5_4_10";
	public const string _2_5_4_11 = "_2_5_4_11";
	public const string _2_5_4_12 = "_2_5_4_12";
	public const string _2_5_4_15 = "_2_5_4_15";
	public const string _2_5_4_17 = "_2_5_4_17";
	public const string _2_5_4_3 = "_2_5_4_3";
	public const string _2_5_4_4 = "_2_5_4_4";
	public const string _2_5_4_42 = "_2_5_4_42";
	public const string _2_5_4_43 = "_2_5_4_43";
	public const string _2_5_4_44 = "_2_5_4_44";
	public const string _2_5_4_5 = "_2_5_4_5";
	public const string _2_5_4_6 = "_2_5_4_6";
	public const string _2_5_4_65 = "_2_5_4_65";
	public const string _2_5_4_7 = "_2_5_4_7";
	public const string _2_5_4_8 = "_2_5_4_8";
	public const string _2_5_4_9 = "_2_5_4_9";
	public const string _2_5_4_97 = "_2_5_4_97";
	/// <summary>
	/// The capitals in TItle belong to both the identifier and the value. C# identifiers are
	/// case-sensitive, so AboutView_Title would be a different, undeclared member and would fail to
	/// compile.
	/// </summary>
	public const string AboutView_TItle = "AboutView_TItle";
	/// <summary>
	/// The AddressInfo keys come in Header and Placeholder pairs per field, plus a Title key and
	/// the AddAddressToReq header. Each half of a pair is its own key. A new field therefore needs
	/// both constants, with each value copied exactly from its new name so the value-equals-name
	/// rule still holds.
	/// </summary>
	public const string AddressInfo_AddAddressToReq_Header = "AddressInfo_AddAddressToReq_Header";
	public const string AddressInfo_City_Header = "AddressInfo_City_Header";
	public const string AddressInfo_City_Placeholder = "AddressInfo_City_Placeholder";
	public const string AddressInfo_Province_Header = "AddressInfo_Province_Header";
	public const string AddressInfo_Province_Placeholder = "AddressInfo_Province_Placeholder";
	public const string AddressInfo_Street_Header = "AddressInfo_Street_Header";
	public const string AddressInfo_Street_Placeholder = "AddressInfo_Street_Placeholder";
	public const string AddressInfo_StreetNumber_Header = "AddressInfo_StreetNumber_Header";
	public const string AddressInfo_StreetNumber_Placeholder = "AddressInfo_StreetNumber_Placeholder";
	public const string AddressInfo_Title = "AddressInfo_Title";
	public const string AddressInfo_ZipCode_Header = "AddressInfo_ZipCode_Header";
	public const string AddressInfo_ZipCode_Placeholder = "AddressInfo_ZipCode_Placeholder";
	/// <summary>
	/// The Alias keys are plain entries whose values are only their identifier text. No mapping to
	/// anything else is stored in the constant.
	/// </summary>
	public const string Alias_SecureStoreCSP = "Alias_SecureStoreCSP";
	public const string Alias_SmartCardCng = "Alias_SmartCardCng";
	public const string Alias_Winstore = "Alias_Winstore";
	/// <summary>
	/// These four keys are distinct even where the same words appear in a different order, as with
	/// App_ConfigPathsLoadErr and App_LoadConfigPathsErr. Both exist, so using one in place of the
	/// other still compiles but yields a different key.
	/// </summary>
	public const string App_ConfigPathsLoadErr = "App_ConfigPathsLoadErr";
	public const string App_LoadBaseConfigErr = "App_LoadBaseConfigErr";
	public const string App_LoadConfigPathsErr = "App_LoadConfigPathsErr";
	public const string App_LoadSpecificConfigErr = "App_LoadSpecificConfigErr";
	/// <summary>
	/// ApplicantData_ is a different prefix from the ApplicantInfo_ group that follows. A search on
	/// ApplicantInfo_ will not find this key, so reference it by this exact name.
	/// </summary>
	public const string ApplicantData_Email_Invalid = "ApplicantData_Email_Invalid";
	/// <summary>
	/// The ApplicantInfo keys mostly pair a Header with a Placeholder per form field, with Title
	/// for the section and a few extra suffixed keys. The compiler only checks that a referenced
	/// name exists, so a wrong but declared suffix still compiles.
	/// </summary>
	public const string ApplicantInfo_CommonName_Header = "ApplicantInfo_CommonName_Header";
	public const string ApplicantInfo_CommonName_Placeholder = "ApplicantInfo_CommonName_Placeholder";
	public const string ApplicantInfo_Country_Header = "ApplicantInfo_Country_Header";
	public const string ApplicantInfo_Country_Placeholder = "ApplicantInfo_Country_Placeholder";
	public const string ApplicantInfo_DocumentType_Header = "ApplicantInfo_DocumentType_Header";
	public const string ApplicantInfo_DocumentType_Placeholder = "ApplicantInfo_DocumentType_Placeholder";
	public const string ApplicantInfo_DocumentValue_Header = "ApplicantInfo_DocumentValue_Header";
	public const string ApplicantInfo_DocumentValue_Placeholder = "ApplicantInfo_DocumentValue_Placeholder";
	public const string ApplicantInfo_Email_Header = "ApplicantInfo_Email_Header";
	public const string ApplicantInfo_Email_Placeholder = "ApplicantInfo_Email_Placeholder";
	public const string ApplicantInfo_FirstName_Header = "ApplicantInfo_FirstName_Header";
	/// <summary>
	/// Despite the suffix, this constant is a string equal to its own name, not a number. It cannot
	/// be compared with an integer or used as a length limit by itself.
	/// </summary>
	public const string ApplicantInfo_FirstName_MaxLength = "ApplicantInfo_FirstName_MaxLength";
	public const string ApplicantInfo_FirstName_Placeholder = "ApplicantInfo_FirstName_Placeholder";
	public const string ApplicantInfo_GenerationSpecs_Header = "ApplicantInfo_GenerationSpecs_Header";
	public const string ApplicantInfo_GenerationSpecs_Placeholder = "ApplicantInfo_GenerationSpecs_Placeholder";
	public const string ApplicantInfo_Initials_Header = "ApplicantInfo_Initials_Header";
	public const string ApplicantInfo_Initials_Placeholder = "ApplicantInfo_Initials_Placeholder";
	public const string ApplicantInfo_LastName_Header = "ApplicantInfo_LastName_Header";
	public const string ApplicantInfo_LastName_MaxLength = "ApplicantInfo_LastName_MaxLength";
	public const string ApplicantInfo_LastName_Placeholder = "ApplicantInfo_LastName_Placeholder";
	public const string ApplicantInfo_PersonalIdNumber_Header = "ApplicantInfo_PersonalIdNumber_Header";
	public const string ApplicantInfo_PersonalIdNumber_Placeholder = "ApplicantInfo_PersonalIdNumber_Placeholder";
	public const string ApplicantInfo_Pseudonym_Header = "ApplicantInfo_Pseudonym_Header";
	public const string ApplicantInfo_Pseudonym_Placeholder = "ApplicantInfo_Pseudonym_Placeholder";
	public const string ApplicantInfo_Title = "ApplicantInfo_Title";
	public const string ApplicantInfo_TitleAfter_Header = "ApplicantInfo_TitleAfter_Header";
	public const string ApplicantInfo_TitleAfter_Placeholder = "ApplicantInfo_TitleAfter_Placeholder";
	public const string ApplicantInfo_TitleBefore_Header = "ApplicantInfo_TitleBefore_Header";
	public const string ApplicantInfo_TitleBefore_Placeholder = "ApplicantInfo_TitleBefore_Placeholder";
	/// <summary>
	/// Short keys with no prefix, like Bits, share one flat name space with every other key in the
	/// class. A new short key must not reuse a declared name, or the class will not compile.
	/// </summary>
	public const string Bits = "Bits";
	/// <summary>
	/// Btn_No, btn_NO_DONT_SHOW, Btn_Yes and btn_YES_SHOW differ in casing and wording. All four
	/// are separate members with separate values, because C# names are case-sensitive and each
	/// value keeps the capitals of its name.
	/// </summary>
	public const string Btn_No = "Btn_No";
	public const string btn_NO_DONT_SHOW = "btn_NO_DONT_SHOW";
	public const string Btn_Yes = "Btn_Yes";
	public const string btn_YES_SHOW = "btn_YES_SHOW";
	/// <summary>
	/// BtnBack and BtnContinue join their words without the underscore used by Btn_No and Btn_Yes.
	/// No naming rule turns one form into the other, so each key must be referenced through its own
	/// constant.
	/// </summary>
	public const string BtnBack = "BtnBack";
	public const string BtnContinue = "BtnContinue";
	/// <summary>
	/// CANCEL, like SELECT and SEND further down, is an all-capitals identifier. C# keywords are
	/// lower-case and the language is case-sensitive, so these names compile without an @ prefix,
	/// and the values keep the capitals.
	/// </summary>
	public const string CANCEL = "CANCEL";
	/// <summary>
	/// These two keys differ only by the Sk segment, and each is a separate entry. Choosing the
	/// wrong one compiles fine but gives the other key's text.
	/// </summary>
	public const string CertificateInfo_IsIkPelvitec_Header = "CertificateInfo_IsIkPelvitec_Header";
	public const string CertificateInfo_IsSkIkPelvitec_Header = "CertificateInfo_IsSkIkPelvitec_Header";
	public const string CertificateInfo_Title = "CertificateInfo_Title";
	/// <summary>
	/// Keys starting with CreateRequestView_ are grouped by prefix only, since the class has no
	/// nesting. ChallengePassword and ChallengePasswordTooltip are two independent keys, not a base
	/// key and a derived one.
	/// </summary>
	public const string CreateRequestView_Csp = "CreateRequestView_Csp";
	public const string CreateRequestView_EnableKeyExport = "CreateRequestView_EnableKeyExport";
	public const string CreateRequestView_EnableStrongProtection = "CreateRequestView_EnableStrongProtection";
	public const string CreateRequestView_ExtendedKeyUsage = "CreateRequestView_ExtendedKeyUsage";
	public const string CreateRequestView_ChallengePassword = "CreateRequestView_ChallengePassword";
	public const string CreateRequestView_ChallengePasswordTooltip = "CreateRequestView_ChallengePasswordTooltip";
	public const string CreateRequestView_KeyInfo = "CreateRequestView_KeyInfo";
	public const string CreateRequestView_KeyLength = "CreateRequestView_KeyLength";
	public const string CreateRequestView_KeyUsage = "CreateRequestView_KeyUsage";
	public const string CreateRequestView_PageSubTitleText = "CreateRequestView_PageSubTitleText";
	public const string CreateRequestView_PageTitle = "CreateRequestView_PageTitle";
	public const string CreateRequestView_SendZip = "CreateRequestView_SendZip";
	public const string CreateRequestView_SignatureAlgorithm = "CreateRequestView_SignatureAlgorithm";
	public const string CreateRequestView_SubsequentCertSubject = "CreateRequestView_SubsequentCertSubject";
	/// <summary>
	/// InvalidDataPart1 and InvlaidDataPArt2 are independent keys, and nothing in this class joins
	/// them. Code that shows both pieces must fetch each through its own constant, using the name
	/// exactly as declared.
	/// </summary>
	public const string CreateRequestVMBase_InvalidDataPart1 = "CreateRequestVMBase_InvalidDataPart1";
	public const string CreateRequestVMBase_InvlaidDataPArt2 = "CreateRequestVMBase_InvlaidDataPArt2";
	public const string CreateRequestVMBase_Recommended = "CreateRequestVMBase_Recommended";
	public const string CreateRequestVMBase_SmartCard = "CreateRequestVMBase_SmartCard";
	public const string CreateRequestVMBase_Winstore = "CreateRequestVMBase_Winstore";
	/// <summary>
	/// All-capitals keys with underscores between words, such as DATA_ENCIPHERMENT, DECIPHER_ONLY,
	/// DIGITAL_SIGNATURE, ENCIPHER_ONLY, KEY_ENCIPHERMENT and NON_REPUDIATION, sit among the
	/// mixed-case ones. Each value keeps the same all-capitals spelling character for character.
	/// </summary>
	public const string DATA_ENCIPHERMENT = "DATA_ENCIPHERMENT";
	public const string DECIPHER_ONLY = "DECIPHER_ONLY";
	/// <summary>
	/// Dev, Prod and Test are plain short keys like the rest, and their values are just those
	/// words. The class gives them no other behaviour.
	/// </summary>
	public const string Dev = "Dev";
	public const string DialogWait_Title = "DialogWait_Title";
	public const string DIGITAL_SIGNATURE = "DIGITAL_SIGNATURE";
	/// <summary>
	/// Each Eku_..._Tooltip key is independent, and its middle segment exists only in the name. The
	/// class offers no way to build these keys from a value at run time, so a new entry needs a new
	/// constant.
	/// </summary>
	public const string Eku_EmailProtection_Tooltip = "Eku_EmailProtection_Tooltip";
	public const string Eku_MsDocumentSigning_Tooltip = "Eku_MsDocumentSigning_Tooltip";
	public const string Eku_MsSmartCardLogon_Tooltip = "Eku_MsSmartCardLogon_Tooltip";
	public const string Eku_TlsWebClientAuth_Tooltip = "Eku_TlsWebClientAuth_Tooltip";
	public const string Eku_TlsWebServerAuth_Tooltip = "Eku_TlsWebServerAuth_Tooltip";
	public const string ENCIPHER_ONLY = "ENCIPHER_ONLY";
	/// <summary>
	/// The FinishRenewalView_ keys are separate from the FinishRenewalVM_ and FinishRenewalVMBase_
	/// keys below. The three prefixes differ, so a search on one prefix does not find the others.
	/// </summary>
	public const string FinishRenewalView_PageSubTitleText = "FinishRenewalView_PageSubTitleText";
	public const string FinishRenewalView_PageTitle = "FinishRenewalView_PageTitle";
	public const string FinishRenewalView_RequestInPemFormat = "FinishRenewalView_RequestInPemFormat";
	public const string FinishRenewalView_Save = "FinishRenewalView_Save";
	public const string FinishRenewalView_SaveAndSendTooltip = "FinishRenewalView_SaveAndSendTooltip";
	public const string FinishRenewalView_SignAndSave = "FinishRenewalView_SignAndSave";
	public const string FinishRenewalView_SignAndSaveToolTip = "FinishRenewalView_SignAndSaveToolTip";
	public const string FinishRenewalView_SignAndSend = "FinishRenewalView_SignAndSend";
	/// <summary>
	/// The FinishRenewalVM_ prefix is followed directly by a key name or by a method-like segment,
	/// as with ShowSaveFileDialogAsync_DialogTitle. Either way, the whole identifier is the value.
	/// </summary>
	public const string FinishRenewalVM_ReqSaved = "FinishRenewalVM_ReqSaved";
	public const string FinishRenewalVM_ShowSaveFileDialogAsync_DialogTitle = "FinishRenewalVM_ShowSaveFileDialogAsync_DialogTitle";
	/// <summary>
	/// The middle segment here reads like a method name, but it exists only in the literal.
	/// Renaming any method elsewhere leaves this key unchanged, because the value is fixed text
	/// rather than something taken from the method.
	/// </summary>
	public const string FinishRenewalVMBase_FinishRenewalAsync_CAAnswerError = "FinishRenewalVMBase_FinishRenewalAsync_CAAnswerError";
	public const string FinishRenewalVMBase_FinishRenewalAsync_EnterPinFromOldCard = "FinishRenewalVMBase_FinishRenewalAsync_EnterPinFromOldCard";
	public const string FinishRenewalVMBase_FinishRenewalAsync_RequestReceived = "FinishRenewalVMBase_FinishRenewalAsync_RequestReceived";
	public const string FinishRenewalVMBase_FinishRenewalAsync_SaveRequestToFileError = "FinishRenewalVMBase_FinishRenewalAsync_SaveRequestToFileError";
	public const string FinishRenewalVMBase_FinishRenewalAsync_SigningRequest = "FinishRenewalVMBase_FinishRenewalAsync_SigningRequest";
	public const string FinishRenewalVMBase_FinishRenewalAsync_SignRequestError = "FinishRenewalVMBase_FinishRenewalAsync_SignRequestError";
	public const string FinishRenewalVMBase_SendRequestAsync_SendingRequest = "FinishRenewalVMBase_SendRequestAsync_SendingRequest";
	public const string FinishRenewalVMBase_SendRequestAsync_SendRequestError = "FinishRenewalVMBase_SendRequestAsync_SendRequestError";
	public const string FinishRenewalVMBase_SendRequestAsync_ShowRequestProcessingStateQuestion = "FinishRenewalVMBase_SendRequestAsync_ShowRequestProcessingStateQuestion";
	/// <summary>
	/// CheckUpdate_ButtonClick_part1 and part2 use a lower-case p, unlike most PartN keys here.
	/// They are still two separate keys that callers must fetch one by one.
	/// </summary>
	public const string CheckUpdate_ButtonClick_part1 = "CheckUpdate_ButtonClick_part1";
	public const string CheckUpdate_ButtonClick_part2 = "CheckUpdate_ButtonClick_part2";
	/// <summary>
	/// This group shares one prefix. ErrDetails, ErrMsg and ErrorCode are three distinct keys, and
	/// the SysErr and SysteErr entries are separate keys too, each spelled in its value exactly as
	/// in its name.
	/// </summary>
	public const string DortelorPki2ExceptionParser_CreateKeyErr = "DortelorPki2ExceptionParser_CreateKeyErr";
	public const string DortelorPki2ExceptionParser_CreateReqErr = "DortelorPki2ExceptionParser_CreateReqErr";
	public const string DortelorPki2ExceptionParser_CreateSignErr = "DortelorPki2ExceptionParser_CreateSignErr";
	public const string DortelorPki2ExceptionParser_ErrDetails = "DortelorPki2ExceptionParser_ErrDetails";
	public const string DortelorPki2ExceptionParser_ErrMsg = "DortelorPki2ExceptionParser_ErrMsg";
	public const string DortelorPki2ExceptionParser_ErrorCode = "DortelorPki2ExceptionParser_ErrorCode";
	public const string DortelorPki2ExceptionParser_SysErrAccessDenied = "DortelorPki2ExceptionParser_SysErrAccessDenied";
	public const string DortelorPki2ExceptionParser_SysErrNotEnoughMemory = "DortelorPki2ExceptionParser_SysErrNotEnoughMemory";
	public const string DortelorPki2ExceptionParser_SysErrUsetCanncelled = "DortelorPki2ExceptionParser_SysErrUsetCanncelled";
	public const string DortelorPki2ExceptionParser_SysteErrCpde = "DortelorPki2ExceptionParser_SysteErrCpde";
	public const string KEY_ENCIPHERMENT = "KEY_ENCIPHERMENT";
	/// <summary>
	/// The forbidden-combination message comes as three separate keys: Part1 is spelled Forbiden
	/// with one d, while Part2 and Part3Card use two. No naming rule derives one from another, so
	/// callers need each constant.
	/// </summary>
	public const string KeyUsageValidator_ForbiddenCombinationPart2 = "KeyUsageValidator_ForbiddenCombinationPart2";
	public const string KeyUsageValidator_ForbiddenCombinationPart3Card = "KeyUsageValidator_ForbiddenCombinationPart3Card";
	public const string KeyUsageValidator_ForbidenCombinationPart1 = "KeyUsageValidator_ForbidenCombinationPart1";
	public const string KeyUsageValidator_IsForbiddenByCertPolicies = "KeyUsageValidator_IsForbiddenByCertPolicies";
	public const string KeyUsageValidator_NoKusAvailable = "KeyUsageValidator_NoKusAvailable";
	public const string KeyUsageValidator_NoKuSelected = "KeyUsageValidator_NoKuSelected";
	public const string KeyUsageValidator_Useof = "KeyUsageValidator_Useof";
	/// <summary>
	/// Each Ku_..._Tooltip key is the upper-case name plus _Tooltip. Not every tooltip has a
	/// matching plain key in this class: CRL_SIGN, KEY_AGREEMENT and KEY_CERT_SIGN appear only
	/// inside tooltip keys.
	/// </summary>
	public const string Ku_CRL_SIGN_Tooltip = "Ku_CRL_SIGN_Tooltip";
	public const string Ku_DATA_ENCIPHERMENT_Tooltip = "Ku_DATA_ENCIPHERMENT_Tooltip";
	public const string Ku_DECIPHER_ONLY_Tooltip = "Ku_DECIPHER_ONLY_Tooltip";
	public const string Ku_DIGITAL_SIGNATURE_Tooltip = "Ku_DIGITAL_SIGNATURE_Tooltip";
	public const string Ku_ENCIPHER_ONLY_Tooltip = "Ku_ENCIPHER_ONLY_Tooltip";
	public const string Ku_KEY_AGREEMENT_Tooltip = "Ku_KEY_AGREEMENT_Tooltip";
	public const string Ku_KEY_CERT_SIGN_Tooltip = "Ku_KEY_CERT_SIGN_Tooltip";
	public const string Ku_KEY_ENCIPHERMENT_Tooltip = "Ku_KEY_ENCIPHERMENT_Tooltip";
	public const string Ku_NON_REPUDIATION_Tooltip = "Ku_NON_REPUDIATION_Tooltip";
	public const string Ku_UNDEF_Tooltip = "Ku_UNDEF_Tooltip";
	/// <summary>
	/// This key uses the prefix MainVinView, not the MainWinView of its neighbours, and the value
	/// matches that spelling. A search for MainWinView_ will not find it.
	/// </summary>
	public const string MainVinView_Back = "MainVinView_Back";
	/// <summary>
	/// The MainWinView_ group includes the short keys MainWinView_Cz, MainWinView_En and
	/// MainWinView_Sk. They are separate entries, and adding another of the same kind means
	/// declaring another constant.
	/// </summary>
	public const string MainWinView_AppVersion = "MainWinView_AppVersion";
	public const string MainWinView_BtnMainMenu = "MainWinView_BtnMainMenu";
	public const string MainWinView_CaCerts = "MainWinView_CaCerts";
	public const string MainWinView_CertPolicies = "MainWinView_CertPolicies";
	public const string MainWinView_ContactHelpdesk = "MainWinView_ContactHelpdesk";
	public const string MainWinView_Contacts = "MainWinView_Contacts";
	public const string MainWinView_Cz = "MainWinView_Cz";
	public const string MainWinView_Documents = "MainWinView_Documents";
	public const string MainWinView_En = "MainWinView_En";
	public const string MainWinView_Help = "MainWinView_Help";
	public const string MainWinView_DortelorName = "MainWinView_DortelorName";
	public const string MainWinView_Links = "MainWinView_Links";
	public const string MainWinView_Lists = "MainWinView_Lists";
	public const string MainWinView_Other = "MainWinView_Other";
	public const string MainWinView_PublicCertificates = "MainWinView_PublicCertificates";
	public const string MainWinView_RaDortelor = "MainWinView_RaDortelor";
	public const string MainWinView_RevokedCerts = "MainWinView_RevokedCerts";
	public const string MainWinView_Sk = "MainWinView_Sk";
	public const string MainWinView_UpdateApp = "MainWinView_UpdateApp";
	/// <summary>
	/// MainWinVM_ReqFileFIlter and SaveRequestVM_ReqFileFilter further down differ in prefix and in
	/// the capital I. They are two distinct keys, and one does not substitute for the other.
	/// </summary>
	public const string MainWinVM_ChangeLangErr = "MainWinVM_ChangeLangErr";
	public const string MainWinVM_ReqFileFIlter = "MainWinVM_ReqFileFIlter";
	/// <summary>
	/// The update-available text is split into Part1 and Part2 keys. This class only supplies the
	/// two strings; it does not join them.
	/// </summary>
	public const string MainWinVMBase_UpdateAvailablePart1 = "MainWinVMBase_UpdateAvailablePart1";
	public const string MainWinVMBase_UpdateAvailablePart2 = "MainWinVMBase_UpdateAvailablePart2";
	/// <summary>
	/// MsgDialogs_ and MsgDialogsService_ are different prefixes. Yes and No keys exist separately
	/// under MsgDialogsService_, under Btn_, and as the bare No and Yes, and each is a distinct
	/// value.
	/// </summary>
	public const string MsgDialogs_Error = "MsgDialogs_Error";
	public const string MsgDialogs_Understood = "MsgDialogs_Understood";
	public const string MsgDialogsService_Info = "MsgDialogsService_Info";
	public const string MsgDialogsService_No = "MsgDialogsService_No";
	public const string MsgDialogsService_Question = "MsgDialogsService_Question";
	public const string MsgDialogsService_WaitPlease = "MsgDialogsService_WaitPlease";
	public const string MsgDialogsService_Yes = "MsgDialogsService_Yes";
	/// <summary>
	/// The bare No, like Yes at the end, has no prefix. Its value is the two letters only, distinct
	/// from Btn_No and MsgDialogsService_No.
	/// </summary>
	public const string No = "No";
	public const string NON_REPUDIATION = "NON_REPUDIATION";
	/// <summary>
	/// These keys share one prefix and end in an upper-case suffix. The suffix is part of the key
	/// text, so the value ends in, for example, _DNS or _X400.
	/// </summary>
	public const string OpenSslGeneralNameType_DIRNAME = "OpenSslGeneralNameType_DIRNAME";
	public const string OpenSslGeneralNameType_DNS = "OpenSslGeneralNameType_DNS";
	public const string OpenSslGeneralNameType_EDIPARTY = "OpenSslGeneralNameType_EDIPARTY";
	public const string OpenSslGeneralNameType_EMAIL = "OpenSslGeneralNameType_EMAIL";
	public const string OpenSslGeneralNameType_IPADD = "OpenSslGeneralNameType_IPADD";
	public const string OpenSslGeneralNameType_OTHERNAME = "OpenSslGeneralNameType_OTHERNAME";
	public const string OpenSslGeneralNameType_RID = "OpenSslGeneralNameType_RID";
	public const string OpenSslGeneralNameType_URI = "OpenSslGeneralNameType_URI";
	public const string OpenSslGeneralNameType_X400 = "OpenSslGeneralNameType_X400";
	/// <summary>
	/// The OrganizationInfo keys mostly follow the Header and Placeholder pattern. MandateType has
	/// only a Header key, and OrgIdValue has one extra key beyond its pair.
	/// </summary>
	public const string OrganizationInfo_Country_Header = "OrganizationInfo_Country_Header";
	public const string OrganizationInfo_Country_Placeholder = "OrganizationInfo_Country_Placeholder";
	public const string OrganizationInfo_MandateType_Header = "OrganizationInfo_MandateType_Header";
	public const string OrganizationInfo_OrgIdType_Header = "OrganizationInfo_OrgIdType_Header";
	public const string OrganizationInfo_OrgIdType_Placeholder = "OrganizationInfo_OrgIdType_Placeholder";
	public const string OrganizationInfo_OrgIdValue_Header = "OrganizationInfo_OrgIdValue_Header";
	/// <summary>
	/// The digit 8 is just a character within this key's text. No value in this class acts on it or
	/// enforces it.
	/// </summary>
	public const string OrganizationInfo_OrgIdValue_OnlyNumber8Letters = "OrganizationInfo_OrgIdValue_OnlyNumber8Letters";
	public const string OrganizationInfo_OrgIdValue_Placeholder = "OrganizationInfo_OrgIdValue_Placeholder";
	public const string OrganizationInfo_OrgName_Header = "OrganizationInfo_OrgName_Header";
	public const string OrganizationInfo_OrgName_Placeholder = "OrganizationInfo_OrgName_Placeholder";
	public const string OrganizationInfo_OrgUnit_Header = "OrganizationInfo_OrgUnit_Header";
	public const string OrganizationInfo_OrgUnit_Placeholder = "OrganizationInfo_OrgUnit_Placeholder";
	public const string OrganizationInfo_Title = "OrganizationInfo_Title";
	public const string OrganizationInfo_WorkTitle_Header = "OrganizationInfo_WorkTitle_Header";
	public const string OrganizationInfo_WorkTitle_Placeholder = "OrganizationInfo_WorkTitle_Placeholder";
	/// <summary>
	/// PasswordPlaceholder carries no group prefix and ends with Placeholder rather than
	/// _Placeholder. It does not follow the pattern of the form groups above, so reference it by
	/// this exact name.
	/// </summary>
	public const string PasswordPlaceholder = "PasswordPlaceholder";
	/// <summary>
	/// IkPelvitecToolTIp and IsSkIkmpsv_Tooltip use different casing and joining for the tooltip
	/// suffix. Each value keeps its own form, so neither name can be derived from the other.
	/// </summary>
	public const string PersonalCertSetInfoView_CertPolicy = "PersonalCertSetInfoView_CertPolicy";
	public const string PersonalCertSetInfoView_Description = "PersonalCertSetInfoView_Description";
	public const string PersonalCertSetInfoView_IkPelvitecToolTIp = "PersonalCertSetInfoView_IkPelvitecToolTIp";
	public const string PersonalCertSetInfoView_IsSkIkmpsv_Tooltip = "PersonalCertSetInfoView_IsSkIkmpsv_Tooltip";
	public const string PersonalCertSetInfoView_ReqItemsInfo = "PersonalCertSetInfoView_ReqItemsInfo";
	public const string PersonalCertSetInfoView_Title = "PersonalCertSetInfoView_Title";
	/// <summary>
	/// The PersonalCertSetInfoVMBase_ keys include two Part1 and Part2 pairs. Each part is a
	/// separate key, fetched on its own.
	/// </summary>
	public const string PersonalCertSetInfoVMBase_BirthNumberErr = "PersonalCertSetInfoVMBase_BirthNumberErr";
	public const string PersonalCertSetInfoVMBase_GoNextFailed = "PersonalCertSetInfoVMBase_GoNextFailed";
	public const string PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1 = "PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1";
	public const string PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2 = "PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2";
	public const string PersonalCertSetInfoVMBase_ProfileValidationFailedPart1 = "PersonalCertSetInfoVMBase_ProfileValidationFailedPart1";
	public const string PersonalCertSetInfoVMBase_ProfileValidationFailedPart2 = "PersonalCertSetInfoVMBase_ProfileValidationFailedPart2";
	public const string PersonalCertSetInfoVMBase_RequiredFieldsNotFilled = "PersonalCertSetInfoVMBase_RequiredFieldsNotFilled";
	public const string PersonalCertSetInfoVMBase_TitleAfterNotRecognized = "PersonalCertSetInfoVMBase_TitleAfterNotRecognized";
	public const string PersonalCertSetInfoVMBase_TitleBeforeNotRecognized = "PersonalCertSetInfoVMBase_TitleBeforeNotRecognized";
	public const string PersonalCertSetInfoVMBase_WantToContinue = "PersonalCertSetInfoVMBase_WantToContinue";
	public const string Prod = "Prod";
	/// <summary>
	/// After the ProfileTypes_ prefix the names mix styles: lower-case dalnevio entries,
	/// all-capitals OPERATOR and QWAC, and underscored SSL_DV and SSL_OV. Each value repeats its
	/// name's casing exactly.
	/// </summary>
	public const string ProfileTypes_dalnevioElb = "ProfileTypes_dalnevioElb";
	public const string ProfileTypes_dalnevioFlexims = "ProfileTypes_dalnevioFlexims";
	public const string ProfileTypes_Employee = "ProfileTypes_Employee";
	public const string ProfileTypes_LegalEntity = "ProfileTypes_LegalEntity";
	public const string ProfileTypes_None = "ProfileTypes_None";
	public const string ProfileTypes_OPERATOR = "ProfileTypes_OPERATOR";
	public const string ProfileTypes_Physical = "ProfileTypes_Physical";
	public const string ProfileTypes_Pseudonym = "ProfileTypes_Pseudonym";
	public const string ProfileTypes_QWAC = "ProfileTypes_QWAC";
	public const string ProfileTypes_SelfEmployed = "ProfileTypes_SelfEmployed";
	public const string ProfileTypes_Server = "ProfileTypes_Server";
	public const string ProfileTypes_SSL_DV = "ProfileTypes_SSL_DV";
	public const string ProfileTypes_SSL_OV = "ProfileTypes_SSL_OV";
	/// <summary>
	/// Every name keeps its exact spelling in its value, as with
	/// ProfileVal_BusingessCategoryBadData. Renaming the identifier alone would leave a value that
	/// no longer equals its name. Changing both changes the key text that every caller sends.
	/// </summary>
	public const string ProfileVal_BusingessCategoryBadData = "ProfileVal_BusingessCategoryBadData";
	public const string ProfileVal_BusingessCategoryIsEmpty = "ProfileVal_BusingessCategoryIsEmpty";
	public const string ProfileVal_CommonNameGeneralEmpty = "ProfileVal_CommonNameGeneralEmpty";
	public const string ProfileVal_CommonNamePseudonymBadFormat = "ProfileVal_CommonNamePseudonymBadFormat";
	public const string ProfileVal_CommonNamePseudonymEmpty = "ProfileVal_CommonNamePseudonymEmpty";
	public const string ProfileVal_CountryInvalidLength = "ProfileVal_CountryInvalidLength";
	public const string ProfileVal_CountryNameEmpty = "ProfileVal_CountryNameEmpty";
	public const string ProfileVal_GenericErr = "ProfileVal_GenericErr";
	public const string ProfileVal_JobTitleLength = "ProfileVal_JobTitleLength";
	public const string ProfileVal_JurisdictionCountryNameIsEmpty = "ProfileVal_JurisdictionCountryNameIsEmpty";
	public const string ProfileVal_LocalityNameIsEmpty = "ProfileVal_LocalityNameIsEmpty";
	public const string ProfileVal_MandantOrgIdEmpty = "ProfileVal_MandantOrgIdEmpty";
	public const string ProfileVal_MandantOrgNameEmpty = "ProfileVal_MandantOrgNameEmpty";
	public const string ProfileVal_MandatarIdCardBadType = "ProfileVal_MandatarIdCardBadType";
	public const string ProfileVal_MandatarOrgIdEmpty = "ProfileVal_MandatarOrgIdEmpty";
	public const string ProfileVal_MandatarOrgNameEmpty = "ProfileVal_MandatarOrgNameEmpty";
	public const string ProfileVal_MandatarSecondIdEmpty = "ProfileVal_MandatarSecondIdEmpty";
	public const string ProfileVal_MandatarSecondIdLength = "ProfileVal_MandatarSecondIdLength";
	public const string ProfileVal_OrgCountryIsEmpty = "ProfileVal_OrgCountryIsEmpty";
	public const string ProfileVal_OrgIdentifierBadFormat = "ProfileVal_OrgIdentifierBadFormat";
	public const string ProfileVal_OrgIdentifierIsEmpty = "ProfileVal_OrgIdentifierIsEmpty";
	public const string ProfileVal_OrgNameIsEmpty = "ProfileVal_OrgNameIsEmpty";
	public const string ProfileVal_OrgUnitNameLength = "ProfileVal_OrgUnitNameLength";
	public const string ProfileVal_PersonCommonNameLength = "ProfileVal_PersonCommonNameLength";
	public const string ProfileVal_PersonLastNameEmpty = "ProfileVal_PersonLastNameEmpty";
	public const string ProfileVal_PersonNameEmpty = "ProfileVal_PersonNameEmpty";
	public const string ProfileVal_PostalCodeIsEmpty = "ProfileVal_PostalCodeIsEmpty";
	/// <summary>
	/// PrimaryIdaCardBadPrefixSk and PrimaryIdCardBadPrefix differ by more than the Sk suffix. They
	/// are two independent keys.
	/// </summary>
	public const string ProfileVal_PrimaryIdaCardBadPrefixSk = "ProfileVal_PrimaryIdaCardBadPrefixSk";
	public const string ProfileVal_PrimaryIdCardBadPrefix = "ProfileVal_PrimaryIdCardBadPrefix";
	public const string ProfileVal_PrimaryIdCardIsEmpty = "ProfileVal_PrimaryIdCardIsEmpty";
	public const string ProfileVal_ProvinceIsEmpty = "ProfileVal_ProvinceIsEmpty";
	public const string ProfileVal_Psd2OrganizationIdentifierBadFormat = "ProfileVal_Psd2OrganizationIdentifierBadFormat";
	public const string ProfileVal_Psd2OrganizationJobTitlesNotNull = "ProfileVal_Psd2OrganizationJobTitlesNotNull";
	public const string ProfileVal_SslBadProfile = "ProfileVal_SslBadProfile";
	public const string ProfileVal_SslCommonNameBadLength = "ProfileVal_SslCommonNameBadLength";
	public const string ProfileVal_SslCommonNameWildcard = "ProfileVal_SslCommonNameWildcard";
	public const string ProfileVal_StreetAddresIsEmpty = "ProfileVal_StreetAddresIsEmpty";
	/// <summary>
	/// This key starts with Renewal_, so it does not group with the SelectCertificateView_ keys
	/// even though its name contains that text.
	/// </summary>
	public const string Renewal_SelectCertificateView_PageTitle = "Renewal_SelectCertificateView_PageTitle";
	/// <summary>
	/// The RenewSendedView_ keys include Copied, CopyRenewNumber, RenewReqNumber and RenewSended.
	/// Each is a separate literal.
	/// </summary>
	public const string RenewSendedView_Copied = "RenewSendedView_Copied";
	public const string RenewSendedView_CopyRenewNumber = "RenewSendedView_CopyRenewNumber";
	public const string RenewSendedView_RenewReqNumber = "RenewSendedView_RenewReqNumber";
	public const string RenewSendedView_RenewSended = "RenewSendedView_RenewSended";
	/// <summary>
	/// RequestFile is a bare key, separate from SelectReqTypeVM_ReqFile below, and their values
	/// differ.
	/// </summary>
	public const string RequestFile = "RequestFile";
	public const string RequestManager_UnsupportedKeyAlg = "RequestManager_UnsupportedKeyAlg";
	/// <summary>
	/// The SaveLogToFileAsync_ prefix is written like a method name, but it is only literal text.
	/// Nothing links this key to any method of that name.
	/// </summary>
	public const string SaveLogToFileAsync_CreatingDiagnosticFile = "SaveLogToFileAsync_CreatingDiagnosticFile";
	public const string SaveLogToFileAsync_ErrorWhileSavingFile = "SaveLogToFileAsync_ErrorWhileSavingFile";
	public const string SaveLogToFileAsync_FileSavedTo = "SaveLogToFileAsync_FileSavedTo";
	/// <summary>
	/// SaveRequestView_SSLQwacInfoPart1 and SaveRequestView_SslQwacInfoPart2 differ in casing as
	/// well as in the part number. A caller must use each constant rather than swapping only the
	/// digit.
	/// </summary>
	public const string SaveRequestView_BtnCreateNextRequest = "SaveRequestView_BtnCreateNextRequest";
	public const string SaveRequestView_BtnExitApp = "SaveRequestView_BtnExitApp";
	public const string SaveRequestView_BtnSaveRequest = "SaveRequestView_BtnSaveRequest";
	public const string SaveRequestView_Here = "SaveRequestView_Here";
	public const string SaveRequestView_ReqCreated = "SaveRequestView_ReqCreated";
	public const string SaveRequestView_ReqGeneratedInfo = "SaveRequestView_ReqGeneratedInfo";
	public const string SaveRequestView_SaveReqTitle = "SaveRequestView_SaveReqTitle";
	public const string SaveRequestView_SSLQwacInfoPart1 = "SaveRequestView_SSLQwacInfoPart1";
	public const string SaveRequestView_SslQwacInfoPart2 = "SaveRequestView_SslQwacInfoPart2";
	/// <summary>
	/// The SaveRequestVM_ and SaveRequestVMBase_ prefixes are distinct. ReqAlreadySavedPart1 and
	/// Part2 are two keys that this class does not combine.
	/// </summary>
	public const string SaveRequestVM_ExitAppFailed = "SaveRequestVM_ExitAppFailed";
	public const string SaveRequestVM_ChooseReqSaveLocation = "SaveRequestVM_ChooseReqSaveLocation";
	public const string SaveRequestVM_ReqAlreadySavedPart1 = "SaveRequestVM_ReqAlreadySavedPart1";
	public const string SaveRequestVM_ReqAlreadySavedPart2 = "SaveRequestVM_ReqAlreadySavedPart2";
	public const string SaveRequestVM_ReqFileFilter = "SaveRequestVM_ReqFileFilter";
	public const string SaveRequestVM_ReqSaved = "SaveRequestVM_ReqSaved";
	public const string SaveRequestVM_ReqSaveFailed = "SaveRequestVM_ReqSaveFailed";
	public const string SaveRequestVMBase_CreateAnotherReqQuestion = "SaveRequestVMBase_CreateAnotherReqQuestion";
	public const string SaveRequestVMBase_CreateNextRequestFailed = "SaveRequestVMBase_CreateNextRequestFailed";
	public const string SaveRequestVMBase_ExitAppQuestion = "SaveRequestVMBase_ExitAppQuestion";
	public const string SaveRequestVMBase_OpenSslQwacLinkAsyncFailed = "SaveRequestVMBase_OpenSslQwacLinkAsyncFailed";
	public const string SaveRequestVMBase_ReqNotSaved = "SaveRequestVMBase_ReqNotSaved";
	public const string SELECT = "SELECT";
	/// <summary>
	/// The SelectCardDialog_ keys use an underscore after Dialog.
	/// </summary>
	public const string SelectCardDialog_CardName = "SelectCardDialog_CardName";
	public const string SelectCardDialog_CardNumber = "SelectCardDialog_CardNumber";
	public const string SelectCardDialog_ReaderName = "SelectCardDialog_ReaderName";
	public const string SelectCardDialog_SelectSmartCard = "SelectCardDialog_SelectSmartCard";
	/// <summary>
	/// The 2 variant has no underscore after Dialog. Its text is therefore not
	/// SelectCardDialog_SelectSmartCard with a 2 appended, so code must use this constant and not
	/// derive the name from the first.
	/// </summary>
	public const string SelectCardDialogSelectSmartCard2 = "SelectCardDialogSelectSmartCard2";
	/// <summary>
	/// The SelectCertificateV_ prefix is shorter than SelectCertificateView_, so these two keys
	/// fall outside that group when searching by prefix.
	/// </summary>
	public const string SelectCertificateV_CertTypeTabItem_Public = "SelectCertificateV_CertTypeTabItem_Public";
	public const string SelectCertificateV_CertTypeTabItem_Qualified = "SelectCertificateV_CertTypeTabItem_Qualified";
	public const string SelectCertificateView_All = "SelectCertificateView_All";
	public const string SelectCertificateView_Filter = "SelectCertificateView_Filter";
	public const string SelectCertificateView_OnSmartCard = "SelectCertificateView_OnSmartCard";
	public const string SelectCertificateView_OnWinstore = "SelectCertificateView_OnWinstore";
	public const string SelectCertificateView_PageSubTitleText = "SelectCertificateView_PageSubTitleText";
	public const string SelectCertificateView_Refresh = "SelectCertificateView_Refresh";
	public const string SelectCertificateView_Renew = "SelectCertificateView_Renew";
	public const string SelectCertificateView_Show = "SelectCertificateView_Show";
	public const string SelectCertificateView_ShownCertificates = "SelectCertificateView_ShownCertificates";
	/// <summary>
	/// These long keys embed GoNextAsync or LoadCertificatesAsync in the literal. The full text,
	/// including every segment, is the value.
	/// </summary>
	public const string SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound = "SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound";
	public const string SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound = "SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound";
	public const string SelectCertificateVMBase_LoadCertificatesAsync_Error = "SelectCertificateVMBase_LoadCertificatesAsync_Error";
	public const string SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates = "SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates";
	public const string SelectCertificateVMBase_NoCertForRenewFound = "SelectCertificateVMBase_NoCertForRenewFound";
	/// <summary>
	/// SelectProfileView_Title and the SelectProfileVMBase_ keys are separate groups by prefix.
	/// Each is fetched through its own constant.
	/// </summary>
	public const string SelectProfileView_Title = "SelectProfileView_Title";
	public const string SelectProfileVMBase_GoNextFailed = "SelectProfileVMBase_GoNextFailed";
	public const string SelectProfileVMBase_NoProfileSelected = "SelectProfileVMBase_NoProfileSelected";
	/// <summary>
	/// The SelectReqTypeView_ keys hold one literal each. ContactUs and AnyQuestions are
	/// independent keys.
	/// </summary>
	public const string SelectReqTypeView_AnyQuestions = "SelectReqTypeView_AnyQuestions";
	public const string SelectReqTypeView_BtnRenewalCert = "SelectReqTypeView_BtnRenewalCert";
	public const string SelectReqTypeView_BtnSendExistingReq = "SelectReqTypeView_BtnSendExistingReq";
	public const string SelectReqTypeView_ContactUs = "SelectReqTypeView_ContactUs";
	public const string SelectReqTypeView_ScreenInfo = "SelectReqTypeView_ScreenInfo";
	public const string SelectReqTypeView_Title = "SelectReqTypeView_Title";
	public const string SelectReqTypeVM_LoadExistingReqErr = "SelectReqTypeVM_LoadExistingReqErr";
	public const string SelectReqTypeVM_ReqFile = "SelectReqTypeVM_ReqFile";
	/// <summary>
	/// BadCombinationOfReqTypeAndProfile and UnsupportedReqType are two independent keys. Neither
	/// is built from the other.
	/// </summary>
	public const string SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile = "SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile";
	public const string SelectReqTypeVMBase_GoNextFailed = "SelectReqTypeVMBase_GoNextFailed";
	public const string SelectReqTypeVMBase_UnsupportedReqType = "SelectReqTypeVMBase_UnsupportedReqType";
	/// <summary>
	/// SelectRetTypeView_Title differs from SelectReqTypeView_Title by one letter. Both are
	/// declared, so picking the wrong constant compiles fine but yields the other key.
	/// </summary>
	public const string SelectRetTypeView_Title = "SelectRetTypeView_Title";
	public const string SEND = "SEND";
	/// <summary>
	/// The SendExistingRequestView_ keys are separate literals for LoadedRequest, PageTitle and
	/// SubTitleText.
	/// </summary>
	public const string SendExistingRequestView_LoadedRequest = "SendExistingRequestView_LoadedRequest";
	public const string SendExistingRequestView_PageTitle = "SendExistingRequestView_PageTitle";
	public const string SendExistingRequestView_SubTitleText = "SendExistingRequestView_SubTitleText";
	/// <summary>
	/// EmailBody, EmailSubject and ErrorSendMail are three keys under one method-like prefix. Only
	/// the literal text ties them together.
	/// </summary>
	public const string SendLogToEmailAsync_EmailBody = "SendLogToEmailAsync_EmailBody";
	public const string SendLogToEmailAsync_EmailSubject = "SendLogToEmailAsync_EmailSubject";
	public const string SendLogToEmailAsync_ErrorSendMail = "SendLogToEmailAsync_ErrorSendMail";
	/// <summary>
	/// The two ServerCertSetInfoView_ tooltip keys are independent literals.
	/// </summary>
	public const string ServerCertSetInfoView_RegisterCountryTooltip = "ServerCertSetInfoView_RegisterCountryTooltip";
	public const string ServerCertSetInfoView_RegistrarNameTooltip = "ServerCertSetInfoView_RegistrarNameTooltip";
	/// <summary>
	/// DnsNameNotEqualToFirst stands alone, while DnsValidationFailed comes as a Part1 and Part2
	/// pair, each fetched separately.
	/// </summary>
	public const string ServerCertSetInfoVMBase_DnsNameNotEqualToFirst = "ServerCertSetInfoVMBase_DnsNameNotEqualToFirst";
	public const string ServerCertSetInfoVMBase_DnsValidationFailedPart1 = "ServerCertSetInfoVMBase_DnsValidationFailedPart1";
	public const string ServerCertSetInfoVMBase_DnsValidationFailedPart2 = "ServerCertSetInfoVMBase_DnsValidationFailedPart2";
	/// <summary>
	/// SetKeyInfoModes_Classic and SetKeyInfoModes_Expert are two keys. The class holds no link
	/// between them and any mode value.
	/// </summary>
	public const string SetKeyInfoModes_Classic = "SetKeyInfoModes_Classic";
	public const string SetKeyInfoModes_Expert = "SetKeyInfoModes_Expert";
	/// <summary>
	/// AllowKeyStrongProt and AllowKeyStrongProtection are both declared, and one is a prefix of
	/// the other. Under whole-string equality they are different keys, so neither stands in for the
	/// other.
	/// </summary>
	public const string SetKeyInfoView_AllowKeyStrongProt = "SetKeyInfoView_AllowKeyStrongProt";
	public const string SetKeyInfoView_AllowKeyStrongProtection = "SetKeyInfoView_AllowKeyStrongProtection";
	/// <summary>
	/// AllowPkEcport is kept in the value exactly as in the name. Callers must reference it through
	/// this constant.
	/// </summary>
	public const string SetKeyInfoView_AllowPkEcport = "SetKeyInfoView_AllowPkEcport";
	public const string SetKeyInfoView_CommercialKuEkuSettings = "SetKeyInfoView_CommercialKuEkuSettings";
	public const string SetKeyInfoView_EccCurveType = "SetKeyInfoView_EccCurveType";
	/// <summary>
	/// ChallengePwdHelp and ChallengePwdHelpPart1 are separate keys, and no Part2 for this text is
	/// declared in the class.
	/// </summary>
	public const string SetKeyInfoView_ChallengePwdHelp = "SetKeyInfoView_ChallengePwdHelp";
	public const string SetKeyInfoView_ChallengePwdHelpPart1 = "SetKeyInfoView_ChallengePwdHelpPart1";
	public const string SetKeyInfoView_KeyType = "SetKeyInfoView_KeyType";
	public const string SetKeyInfoView_OtherInfo = "SetKeyInfoView_OtherInfo";
	public const string SetKeyInfoView_PssAlg = "SetKeyInfoView_PssAlg";
	public const string SetKeyInfoView_PssTooltip = "SetKeyInfoView_PssTooltip";
	public const string SetKeyInfoView_QualifiedKuEkuTitle = "SetKeyInfoView_QualifiedKuEkuTitle";
	public const string SetKeyInfoView_SendCertInZip = "SetKeyInfoView_SendCertInZip";
	public const string SetKeyInfoView_TitleDescription = "SetKeyInfoView_TitleDescription";
	public const string SetKeyInfoView_UniversalPrincipalName = "SetKeyInfoView_UniversalPrincipalName";
	/// <summary>
	/// The SetKeyInfoVMBase_ group mixes plain messages with paired keys such as HideExpertItems
	/// and HideExpertItemsFailed. Each is its own literal.
	/// </summary>
	public const string SetKeyInfoVMBase_BadKUSettings = "SetKeyInfoVMBase_BadKUSettings";
	public const string SetKeyInfoVMBase_CertPwdAllowedCharsErr = "SetKeyInfoVMBase_CertPwdAllowedCharsErr";
	public const string SetKeyInfoVMBase_FormIsNotValid = "SetKeyInfoVMBase_FormIsNotValid";
	public const string SetKeyInfoVMBase_GoNextFailed = "SetKeyInfoVMBase_GoNextFailed";
	public const string SetKeyInfoVMBase_HideExpertItems = "SetKeyInfoVMBase_HideExpertItems";
	public const string SetKeyInfoVMBase_HideExpertItemsFailed = "SetKeyInfoVMBase_HideExpertItemsFailed";
	/// <summary>
	/// ChallegePwdIsRequired keeps its spelling in the value. ChallengePwdIsShort and
	/// ChallengePwdTooLong spell Challenge differently, so a search for one form misses the other.
	/// </summary>
	public const string SetKeyInfoVMBase_ChallegePwdIsRequired = "SetKeyInfoVMBase_ChallegePwdIsRequired";
	public const string SetKeyInfoVMBase_ChallengePwdIsShort = "SetKeyInfoVMBase_ChallengePwdIsShort";
	public const string SetKeyInfoVMBase_ChallengePwdTooLong = "SetKeyInfoVMBase_ChallengePwdTooLong";
	public const string SetKeyInfoVMBase_KcBadKUSettings = "SetKeyInfoVMBase_KcBadKUSettings";
	public const string SetKeyInfoVMBase_NoEccCurveSelected = "SetKeyInfoVMBase_NoEccCurveSelected";
	public const string SetKeyInfoVMBase_NoKeyAlgAllowed = "SetKeyInfoVMBase_NoKeyAlgAllowed";
	public const string SetKeyInfoVMBase_NoKeyAlgSelected = "SetKeyInfoVMBase_NoKeyAlgSelected";
	public const string SetKeyInfoVMBase_NoRsaLengthSelected = "SetKeyInfoVMBase_NoRsaLengthSelected";
	public const string SetKeyInfoVMBase_NoStorageTypeSelected = "SetKeyInfoVMBase_NoStorageTypeSelected";
	public const string SetKeyInfoVMBase_RepairErrors = "SetKeyInfoVMBase_RepairErrors";
	public const string SetKeyInfoVMBase_ShowExpertItems = "SetKeyInfoVMBase_ShowExpertItems";
	public const string SetKeyInfoVMBase_ShowExpertItemsFailed = "SetKeyInfoVMBase_ShowExpertItemsFailed";
	/// <summary>
	/// The StorageTypes_ keys include a None entry like ProfileTypes_None. These are distinct
	/// literals with distinct prefixes.
	/// </summary>
	public const string StorageTypes_DortelorSmartCard = "StorageTypes_DortelorSmartCard";
	public const string StorageTypes_None = "StorageTypes_None";
	public const string StorageTypes_OtherSmartCard = "StorageTypes_OtherSmartCard";
	public const string StorageTypes_Software = "StorageTypes_Software";
	/// <summary>
	/// These keys embed GoNextAsync or SelectCardAsync in the text. EnterPinFromNewCard here and
	/// EnterPinFromOldCard in the FinishRenewalVMBase_ group are separate keys.
	/// </summary>
	public const string SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed = "SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed";
	public const string SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard = "SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard";
	public const string SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest = "SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest";
	public const string SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError = "SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError";
	/// <summary>
	/// This identifier and its value contain letters outside ASCII, which C# allows in identifiers.
	/// The source file's encoding must preserve them. Retyping the value with combining accents
	/// instead of precomposed letters would produce a different string under ordinal comparison.
	/// </summary>
	public const string SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret = "SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret";
	/// <summary>
	/// The SummarryReqInfoVMBase_ prefix differs from the SummaryReqInfoVMBase_ prefix used below,
	/// so this key does not group with them. The value matches its own spelling.
	/// </summary>
	public const string SummarryReqInfoVMBase_ChallengePwd = "SummarryReqInfoVMBase_ChallengePwd";
	/// <summary>
	/// The SummaryReqInfoView_ keys are separate from the SummaryReqInfoVM_ and
	/// SummaryReqInfoVMBase_ keys. They are three prefixes, each searched on its own.
	/// </summary>
	public const string SummaryReqInfoView_BtnCreateReq = "SummaryReqInfoView_BtnCreateReq";
	public const string SummaryReqInfoView_PageDesc = "SummaryReqInfoView_PageDesc";
	public const string SummaryReqInfoView_Title = "SummaryReqInfoView_Title";
	/// <summary>
	/// SummaryReqInfoVM_Mandant and SummaryReqInfoVM_Mandatar differ by a few letters. Both are
	/// declared, so the wrong choice still compiles.
	/// </summary>
	public const string SummaryReqInfoVM_Mandant = "SummaryReqInfoVM_Mandant";
	public const string SummaryReqInfoVM_Mandatar = "SummaryReqInfoVM_Mandatar";
	public const string SummaryReqInfoVMBase_CardReader = "SummaryReqInfoVMBase_CardReader";
	public const string SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating = "SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating";
	public const string SummaryReqInfoVMBase_ContainerName = "SummaryReqInfoVMBase_ContainerName";
	public const string SummaryReqInfoVMBase_CreateRequestFailed = "SummaryReqInfoVMBase_CreateRequestFailed";
	public const string SummaryReqInfoVMBase_EccCurveType = "SummaryReqInfoVMBase_EccCurveType";
	public const string SummaryReqInfoVMBase_Ekus = "SummaryReqInfoVMBase_Ekus";
	public const string SummaryReqInfoVMBase_GeneratingReqGeneral = "SummaryReqInfoVMBase_GeneratingReqGeneral";
	public const string SummaryReqInfoVMBase_GeneratingReqKC = "SummaryReqInfoVMBase_GeneratingReqKC";
	public const string SummaryReqInfoVMBase_GeneratingReqQC = "SummaryReqInfoVMBase_GeneratingReqQC";
	public const string SummaryReqInfoVMBase_GettingsScInfo = "SummaryReqInfoVMBase_GettingsScInfo";
	public const string SummaryReqInfoVMBase_InsertCardRequest = "SummaryReqInfoVMBase_InsertCardRequest";
	public const string SummaryReqInfoVMBase_InsertOneOfThisCards = "SummaryReqInfoVMBase_InsertOneOfThisCards";
	public const string SummaryReqInfoVMBase_KeyAlg = "SummaryReqInfoVMBase_KeyAlg";
	public const string SummaryReqInfoVMBase_KeyDetailsTitleKc = "SummaryReqInfoVMBase_KeyDetailsTitleKc";
	public const string SummaryReqInfoVMBase_KeyDetailsTitleKcAuth = "SummaryReqInfoVMBase_KeyDetailsTitleKcAuth";
	public const string SummaryReqInfoVMBase_KeyGenFlags = "SummaryReqInfoVMBase_KeyGenFlags";
	public const string SummaryReqInfoVMBase_KeyInfoTitleClassic = "SummaryReqInfoVMBase_KeyInfoTitleClassic";
	public const string SummaryReqInfoVMBase_KeyInfoTitleMandate = "SummaryReqInfoVMBase_KeyInfoTitleMandate";
	public const string SummaryReqInfoVMBase_KeyInfoTitleQc = "SummaryReqInfoVMBase_KeyInfoTitleQc";
	/// <summary>
	/// KeySpec, KeySpecSign and KeySpecSignDecrypt share a leading text but are three whole,
	/// separate keys.
	/// </summary>
	public const string SummaryReqInfoVMBase_KeySpec = "SummaryReqInfoVMBase_KeySpec";
	public const string SummaryReqInfoVMBase_KeySpecSign = "SummaryReqInfoVMBase_KeySpecSign";
	public const string SummaryReqInfoVMBase_KeySpecSignDecrypt = "SummaryReqInfoVMBase_KeySpecSignDecrypt";
	public const string SummaryReqInfoVMBase_KeyUsage = "SummaryReqInfoVMBase_KeyUsage";
	public const string SummaryReqInfoVMBase_NoSmartCardFound = "SummaryReqInfoVMBase_NoSmartCardFound";
	public const string SummaryReqInfoVMBase_NoSmartCardSelected = "SummaryReqInfoVMBase_NoSmartCardSelected";
	public const string SummaryReqInfoVMBase_NoSupportedCardFound = "SummaryReqInfoVMBase_NoSupportedCardFound";
	public const string SummaryReqInfoVMBase_PageTitle = "SummaryReqInfoVMBase_PageTitle";
	public const string SummaryReqInfoVMBase_ProviderName = "SummaryReqInfoVMBase_ProviderName";
	public const string SummaryReqInfoVMBase_ReqSubject = "SummaryReqInfoVMBase_ReqSubject";
	public const string SummaryReqInfoVMBase_ReqType = "SummaryReqInfoVMBase_ReqType";
	/// <summary>
	/// Multi-part messages here, such as RequiredReaderNoCard in two parts, ScNotSupported in five
	/// and ScTip in four, are separate keys. This class never concatenates them, so a caller needs
	/// every constant for a full message.
	/// </summary>
	public const string SummaryReqInfoVMBase_RequiredReaderNoCardPart1 = "SummaryReqInfoVMBase_RequiredReaderNoCardPart1";
	public const string SummaryReqInfoVMBase_RequiredReaderNoCardPart2 = "SummaryReqInfoVMBase_RequiredReaderNoCardPart2";
	public const string SummaryReqInfoVMBase_RsaKeyLength = "SummaryReqInfoVMBase_RsaKeyLength";
	public const string SummaryReqInfoVMBase_San = "SummaryReqInfoVMBase_San";
	public const string SummaryReqInfoVMBase_ScNotSupportedPart1 = "SummaryReqInfoVMBase_ScNotSupportedPart1";
	public const string SummaryReqInfoVMBase_ScNotSupportedPart2 = "SummaryReqInfoVMBase_ScNotSupportedPart2";
	public const string SummaryReqInfoVMBase_ScNotSupportedPart3 = "SummaryReqInfoVMBase_ScNotSupportedPart3";
	public const string SummaryReqInfoVMBase_ScNotSupportedPart4 = "SummaryReqInfoVMBase_ScNotSupportedPart4";
	public const string SummaryReqInfoVMBase_ScNotSupportedPart5 = "SummaryReqInfoVMBase_ScNotSupportedPart5";
	public const string SummaryReqInfoVMBase_ScTipPart1 = "SummaryReqInfoVMBase_ScTipPart1";
	public const string SummaryReqInfoVMBase_ScTipPart2 = "SummaryReqInfoVMBase_ScTipPart2";
	public const string SummaryReqInfoVMBase_ScTipPart3 = "SummaryReqInfoVMBase_ScTipPart3";
	public const string SummaryReqInfoVMBase_ScTipPart4 = "SummaryReqInfoVMBase_ScTipPart4";
	public const string SummaryReqInfoVMBase_SendCertInZip = "SummaryReqInfoVMBase_SendCertInZip";
	public const string SummaryReqInfoVMBase_SigningAlg = "SummaryReqInfoVMBase_SigningAlg";
	public const string SummaryReqInfoVMBase_SmartCardSearching = "SummaryReqInfoVMBase_SmartCardSearching";
	public const string SummaryReqInfoVMBase_SubjectInfoKc = "SummaryReqInfoVMBase_SubjectInfoKc";
	public const string SummaryReqInfoVMBase_SubjectInfoTitleKcAuth = "SummaryReqInfoVMBase_SubjectInfoTitleKcAuth";
	public const string SummaryReqInfoVMBase_SubjectInfoTitleMandate = "SummaryReqInfoVMBase_SubjectInfoTitleMandate";
	public const string SummaryReqInfoVMBase_SubjectInfoTitleQc = "SummaryReqInfoVMBase_SubjectInfoTitleQc";
	/// <summary>
	/// The SuumaryReqInfoVM_ prefix differs from the other Summary prefixes. This key is therefore
	/// found only by its exact name.
	/// </summary>
	public const string SuumaryReqInfoVM_Ikmpsv = "SuumaryReqInfoVM_Ikmpsv";
	public const string Test = "Test";
	/// <summary>
	/// UNDEF is a bare key, separate from Ku_UNDEF_Tooltip, and its value is the five capital
	/// letters.
	/// </summary>
	public const string UNDEF = "UNDEF";
	public const string UnexpectedError = "UnexpectedError";
	/// <summary>
	/// UpgradeMsgYesNo_Part1 is declared without a Part2, and UpgradeTitle stands alone.
	/// </summary>
	public const string UpgradeMsgYesNo_Part1 = "UpgradeMsgYesNo_Part1";
	public const string UpgradeTitle = "UpgradeTitle";
	/// <summary>
	/// The Validation_ keys are message keys only. LengthFiveToTwenty and OnlyDigits name rules
	/// that nothing in this class checks.
	/// </summary>
	public const string Validation_FieldIsRequired = "Validation_FieldIsRequired";
	public const string Validation_LengthFiveToTwenty = "Validation_LengthFiveToTwenty";
	public const string Validation_OnlyAphanumerical = "Validation_OnlyAphanumerical";
	public const string Validation_OnlyDigits = "Validation_OnlyDigits";
	/// <summary>
	/// The ValidationHelper_ keys are plain literals. PersonalIdEndIsFOrbidden keeps its capital O
	/// in the value.
	/// </summary>
	public const string ValidationHelper_BirthNumberBadYear = "ValidationHelper_BirthNumberBadYear";
	public const string ValidationHelper_BirthNumberInvalidDay = "ValidationHelper_BirthNumberInvalidDay";
	public const string ValidationHelper_BirthNumberInvalidMonth = "ValidationHelper_BirthNumberInvalidMonth";
	public const string ValidationHelper_BirthNumberIsRequired = "ValidationHelper_BirthNumberIsRequired";
	public const string ValidationHelper_BirthNumberMaxLength = "ValidationHelper_BirthNumberMaxLength";
	public const string ValidationHelper_BirthNumberNotDivisible = "ValidationHelper_BirthNumberNotDivisible";
	public const string ValidationHelper_BirthNumberOnlyDigits = "ValidationHelper_BirthNumberOnlyDigits";
	public const string ValidationHelper_InvalidDate = "ValidationHelper_InvalidDate";
	public const string ValidationHelper_PersonalIdEndIsFOrbidden = "ValidationHelper_PersonalIdEndIsFOrbidden";
	/// <summary>
	/// This key contains letters outside ASCII, and its trailing 0 is part of the literal. The
	/// value must match the identifier character for character, accents and final digit included.
	/// </summary>
	public const string ViewCertificate_PřiZobrazováníCertifikátuDošloKChybě0 = "ViewCertificate_PřiZobrazováníCertifikátuDošloKChybě0";
	public const string WaitDlg_UpdateCheckMsg = "WaitDlg_UpdateCheckMsg";
	/// <summary>
	/// Renaming any identifier in this class, even with a refactoring tool, changes only the name
	/// and not the literal. Update the value as well to keep it equal to the name, knowing that
	/// this changes the key text every caller passes.
	/// </summary>
	public const string Yes = "Yes";
}
