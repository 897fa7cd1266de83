/*
 * Declares StringResourceKey, a plain enum of named keys that its summary ties to strings kept in
 * a .resx file. It has no fields, methods or logic of its own. No member has an explicit value, so
 * each one takes its zero-based position in declaration order: 0 for the first member through 487
 * for Yes. The GeneratedCode attribute marks the enum as tool output, so a member's value and name
 * follow wherever the generating tool places it.
 */
namespace QuariZo.ResxProvider.Strings {
	
	
	/// <summary>
	/// Defines identificators for strings stored in .resx file
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
	public enum StringResourceKey
	{
		
		/// <summary>
		/// This first member gets the value 0. The leading underscore is required because a C#
		/// identifier cannot start with a digit. Because it is 0, default(StringResourceKey), and
		/// any unassigned field or array slot of this type, reads as this member rather than as "no
		/// key".
		/// </summary>
		_1_3_6_1_4_1_311_10_3_12,
		
		_1_3_6_1_4_1_311_60_2_1_3,
		
		_1_3_6_1_5_5_7_3_2,
		
		_1_3_6_1_5_5_7_3_4,
		
		/// <summary>
		/// This member is value 4. It comes after _2_5_4_10 and _2_5_4_11 only by its place in the
		/// list; the digits in a name play no part in its value. For example, _2_5_4_3 sits further
		/// down at value 9, although 3 is smaller than 10.
		/// </summary>
		_2_5_4_10,
		
		_2_5_4_11,
		
		_2_5_4_12,
		
		_2_5_4_15,
		
		_2_5_4_17,
		
		/// <summary>
		/// Value 9. This shows that the _2_5_4_ group is ordered as text, not by number: "3"
		/// follows "17" here because the characters are compared one by one.
		/// </summary>
		_2_5_4_3,
		
		_2_5_4_4,
		
		_2_5_4_42,
		
		_2_5_4_43,
		
		_2_5_4_44,
		
		_2_5_4_5,
		
		_2_5_4_6,
		
		_2_5_4_65,
		
		_2_5_4_7,
		
		_2_5_4_8,
		
		_2_5_4_9,
		
		_2_5_4_97,
		
		/// <summary>
		/// Value 21. The name is kept exactly as written, with its capital I. Enum.Parse and
		/// ToString work on the exact identifier text. Renaming the member therefore changes the
		/// string those calls see, even though the number stays 21.
		/// </summary>
		AboutView_TItle,
		
		AddressInfo_AddAddressToReq_Header,
		
		AddressInfo_City_Header,
		
		AddressInfo_City_Placeholder,
		
		AddressInfo_Province_Header,
		
		AddressInfo_Province_Placeholder,
		
		AddressInfo_Street_Header,
		
		AddressInfo_Street_Placeholder,
		
		AddressInfo_StreetNumber_Header,
		
		AddressInfo_StreetNumber_Placeholder,
		
		AddressInfo_Title,
		
		AddressInfo_ZipCode_Header,
		
		AddressInfo_ZipCode_Placeholder,
		
		Alias_SecureStoreCSP,
		
		Alias_SmartCardCng,
		
		Alias_Winstore,
		
		/// <summary>
		/// The App_ members each carry their own value, one above the previous member. Inserting a
		/// new member anywhere above here shifts every later value by one. Any integer already
		/// stored or compared in place of a member would then point at a different key.
		/// </summary>
		App_ConfigPathsLoadErr,
		
		App_LoadBaseConfigErr,
		
		App_LoadConfigPathsErr,
		
		App_LoadSpecificConfigErr,
		
		ApplicantData_Email_Invalid,
		
		ApplicantInfo_CommonName_Header,
		
		ApplicantInfo_CommonName_Placeholder,
		
		ApplicantInfo_Country_Header,
		
		ApplicantInfo_Country_Placeholder,
		
		ApplicantInfo_DocumentType_Header,
		
		ApplicantInfo_DocumentType_Placeholder,
		
		ApplicantInfo_DocumentValue_Header,
		
		ApplicantInfo_DocumentValue_Placeholder,
		
		ApplicantInfo_Email_Header,
		
		ApplicantInfo_Email_Placeholder,
		
		ApplicantInfo_FirstName_Header,
		
		ApplicantInfo_FirstName_MaxLength,
		
		ApplicantInfo_FirstName_Placeholder,
		
		ApplicantInfo_GenerationSpecs_Header,
		
		ApplicantInfo_GenerationSpecs_Placeholder,
		
		ApplicantInfo_Initials_Header,
		
		ApplicantInfo_Initials_Placeholder,
		
		ApplicantInfo_LastName_Header,
		
		ApplicantInfo_LastName_MaxLength,
		
		ApplicantInfo_LastName_Placeholder,
		
		ApplicantInfo_PersonalIdNumber_Header,
		
		ApplicantInfo_PersonalIdNumber_Placeholder,
		
		ApplicantInfo_Pseudonym_Header,
		
		ApplicantInfo_Pseudonym_Placeholder,
		
		ApplicantInfo_Title,
		
		ApplicantInfo_TitleAfter_Header,
		
		ApplicantInfo_TitleAfter_Placeholder,
		
		ApplicantInfo_TitleBefore_Header,
		
		ApplicantInfo_TitleBefore_Placeholder,
		
		/// <summary>
		/// Value 71.
		/// </summary>
		Bits,
		
		/// <summary>
		/// Btn_No, btn_NO_DONT_SHOW, No and MsgDialogsService_No are four separate members with
		/// four separate values. C# identifiers are case-sensitive, so differences in letter case
		/// alone keep names apart within this enum.
		/// </summary>
		Btn_No,
		
		btn_NO_DONT_SHOW,
		
		Btn_Yes,
		
		btn_YES_SHOW,
		
		BtnBack,
		
		BtnContinue,
		
		CANCEL,
		
		CertificateInfo_IsIkPelvitec_Header,
		
		CertificateInfo_IsSkIkPelvitec_Header,
		
		CertificateInfo_Title,
		
		CreateRequestView_Csp,
		
		CreateRequestView_EnableKeyExport,
		
		CreateRequestView_EnableStrongProtection,
		
		CreateRequestView_ExtendedKeyUsage,
		
		CreateRequestView_ChallengePassword,
		
		CreateRequestView_ChallengePasswordTooltip,
		
		CreateRequestView_KeyInfo,
		
		CreateRequestView_KeyLength,
		
		CreateRequestView_KeyUsage,
		
		CreateRequestView_PageSubTitleText,
		
		CreateRequestView_PageTitle,
		
		CreateRequestView_SendZip,
		
		CreateRequestView_SignatureAlgorithm,
		
		CreateRequestView_SubsequentCertSubject,
		
		/// <summary>
		/// Split messages are stored as separate members, such as Part1 and Part2 here. Each part
		/// has its own value, so anything that joins them has to ask for each member by itself.
		/// These two are 96 and 97.
		/// </summary>
		CreateRequestVMBase_InvalidDataPart1,
		
		CreateRequestVMBase_InvlaidDataPArt2,
		
		CreateRequestVMBase_Recommended,
		
		CreateRequestVMBase_SmartCard,
		
		CreateRequestVMBase_Winstore,
		
		/// <summary>
		/// Value 101. The enum has no Flags attribute, and its values run in steps of one rather
		/// than in powers of two, so members cannot be combined as bits. For example,
		/// DATA_ENCIPHERMENT | DECIPHER_ONLY is 101 | 102 = 103, which is the value of Dev, not a
		/// mix of the two.
		/// </summary>
		DATA_ENCIPHERMENT,
		
		DECIPHER_ONLY,
		
		/// <summary>
		/// Value 103. This is the same number that an OR of the two members above produces.
		/// Enum.IsDefined or a switch would treat such a combined value as Dev.
		/// </summary>
		Dev,
		
		DialogWait_Title,
		
		DIGITAL_SIGNATURE,
		
		Eku_EmailProtection_Tooltip,
		
		Eku_MsDocumentSigning_Tooltip,
		
		Eku_MsSmartCardLogon_Tooltip,
		
		Eku_TlsWebClientAuth_Tooltip,
		
		Eku_TlsWebServerAuth_Tooltip,
		
		ENCIPHER_ONLY,
		
		FinishRenewalView_PageSubTitleText,
		
		FinishRenewalView_PageTitle,
		
		FinishRenewalView_RequestInPemFormat,
		
		FinishRenewalView_Save,
		
		FinishRenewalView_SaveAndSendTooltip,
		
		FinishRenewalView_SignAndSave,
		
		FinishRenewalView_SignAndSaveToolTip,
		
		FinishRenewalView_SignAndSend,
		
		FinishRenewalVM_ReqSaved,
		
		FinishRenewalVM_ShowSaveFileDialogAsync_DialogTitle,
		
		FinishRenewalVMBase_FinishRenewalAsync_CAAnswerError,
		
		FinishRenewalVMBase_FinishRenewalAsync_EnterPinFromOldCard,
		
		FinishRenewalVMBase_FinishRenewalAsync_RequestReceived,
		
		FinishRenewalVMBase_FinishRenewalAsync_SaveRequestToFileError,
		
		FinishRenewalVMBase_FinishRenewalAsync_SigningRequest,
		
		FinishRenewalVMBase_FinishRenewalAsync_SignRequestError,
		
		FinishRenewalVMBase_SendRequestAsync_SendingRequest,
		
		FinishRenewalVMBase_SendRequestAsync_SendRequestError,
		
		FinishRenewalVMBase_SendRequestAsync_ShowRequestProcessingStateQuestion,
		
		/// <summary>
		/// These CheckUpdate_ members sit after the FinishRenewalVMBase_ group and before the
		/// ZalleLiaExceptionParser_ group, so the list is not in plain ordinal letter order. A
		/// member's value comes from nothing but its position. CheckUpdate_ButtonClick_part1 is
		/// 131.
		/// </summary>
		CheckUpdate_ButtonClick_part1,
		
		CheckUpdate_ButtonClick_part2,
		
		ZalleLiaExceptionParser_CreateKeyErr,
		
		ZalleLiaExceptionParser_CreateReqErr,
		
		ZalleLiaExceptionParser_CreateSignErr,
		
		ZalleLiaExceptionParser_ErrDetails,
		
		ZalleLiaExceptionParser_ErrMsg,
		
		ZalleLiaExceptionParser_ErrorCode,
		
		ZalleLiaExceptionParser_SysErrAccessDenied,
		
		ZalleLiaExceptionParser_SysErrNotEnoughMemory,
		
		ZalleLiaExceptionParser_SysErrUsetCanncelled,
		
		ZalleLiaExceptionParser_SysteErrCpde,
		
		KEY_ENCIPHERMENT,
		
		KeyUsageValidator_ForbiddenCombinationPart2,
		
		KeyUsageValidator_ForbiddenCombinationPart3Card,
		
		KeyUsageValidator_ForbidenCombinationPart1,
		
		KeyUsageValidator_IsForbiddenByCertPolicies,
		
		KeyUsageValidator_NoKusAvailable,
		
		KeyUsageValidator_NoKuSelected,
		
		KeyUsageValidator_Useof,
		
		Ku_CRL_SIGN_Tooltip,
		
		Ku_DATA_ENCIPHERMENT_Tooltip,
		
		Ku_DECIPHER_ONLY_Tooltip,
		
		Ku_DIGITAL_SIGNATURE_Tooltip,
		
		Ku_ENCIPHER_ONLY_Tooltip,
		
		Ku_KEY_AGREEMENT_Tooltip,
		
		Ku_KEY_CERT_SIGN_Tooltip,
		
		Ku_KEY_ENCIPHERMENT_Tooltip,
		
		Ku_NON_REPUDIATION_Tooltip,
		
		Ku_UNDEF_Tooltip,
		
		MainVinView_Back,
		
		/// <summary>
		/// The MainWinView_ group starts here at value 162, right after MainVinView_Back at 161.
		/// The two prefixes differ by one letter and are treated as unrelated names.
		/// </summary>
		MainWinView_AppVersion,
		
		MainWinView_BtnMainMenu,
		
		MainWinView_CaCerts,
		
		MainWinView_CertPolicies,
		
		MainWinView_ContactHelpdesk,
		
		MainWinView_Contacts,
		
		MainWinView_Cz,
		
		MainWinView_Documents,
		
		MainWinView_En,
		
		MainWinView_Help,
		
		MainWinView_ElsaLix,
		
		MainWinView_Links,
		
		MainWinView_Lists,
		
		MainWinView_Other,
		
		MainWinView_PublicCertificates,
		
		MainWinView_BradaTec,
		
		MainWinView_RevokedCerts,
		
		MainWinView_Sk,
		
		MainWinView_UpdateApp,
		
		MainWinVM_ChangeLangErr,
		
		MainWinVM_ReqFileFIlter,
		
		MainWinVMBase_UpdateAvailablePart1,
		
		MainWinVMBase_UpdateAvailablePart2,
		
		MsgDialogs_Error,
		
		MsgDialogs_Understood,
		
		MsgDialogsService_Info,
		
		MsgDialogsService_No,
		
		MsgDialogsService_Question,
		
		MsgDialogsService_WaitPlease,
		
		MsgDialogsService_Yes,
		
		/// <summary>
		/// Value 192. This bare No is distinct from Btn_No (72) and MsgDialogsService_No (188),
		/// even though all three look alike.
		/// </summary>
		No,
		
		NON_REPUDIATION,
		
		/// <summary>
		/// The OpenSslGeneralNameType_ members run from 194 to 202 in this file's order. Their
		/// values have no tie to any numbering used outside this enum.
		/// </summary>
		OpenSslGeneralNameType_DIRNAME,
		
		OpenSslGeneralNameType_DNS,
		
		OpenSslGeneralNameType_EDIPARTY,
		
		OpenSslGeneralNameType_EMAIL,
		
		OpenSslGeneralNameType_IPADD,
		
		OpenSslGeneralNameType_OTHERNAME,
		
		OpenSslGeneralNameType_RID,
		
		OpenSslGeneralNameType_URI,
		
		OpenSslGeneralNameType_X400,
		
		OrganizationInfo_Country_Header,
		
		OrganizationInfo_Country_Placeholder,
		
		OrganizationInfo_MandateType_Header,
		
		OrganizationInfo_OrgIdType_Header,
		
		OrganizationInfo_OrgIdType_Placeholder,
		
		OrganizationInfo_OrgIdValue_Header,
		
		OrganizationInfo_OrgIdValue_OnlyNumber8Letters,
		
		OrganizationInfo_OrgIdValue_Placeholder,
		
		OrganizationInfo_OrgName_Header,
		
		OrganizationInfo_OrgName_Placeholder,
		
		OrganizationInfo_OrgUnit_Header,
		
		OrganizationInfo_OrgUnit_Placeholder,
		
		OrganizationInfo_Title,
		
		OrganizationInfo_WorkTitle_Header,
		
		OrganizationInfo_WorkTitle_Placeholder,
		
		PasswordPlaceholder,
		
		PersonalCertSetInfoView_CertPolicy,
		
		PersonalCertSetInfoView_Description,
		
		PersonalCertSetInfoView_IkPelvitecToolTIp,
		
		PersonalCertSetInfoView_IsSkIkmpsv_Tooltip,
		
		PersonalCertSetInfoView_ReqItemsInfo,
		
		PersonalCertSetInfoView_Title,
		
		PersonalCertSetInfoVMBase_BirthNumberErr,
		
		PersonalCertSetInfoVMBase_GoNextFailed,
		
		PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1,
		
		PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2,
		
		PersonalCertSetInfoVMBase_ProfileValidationFailedPart1,
		
		PersonalCertSetInfoVMBase_ProfileValidationFailedPart2,
		
		PersonalCertSetInfoVMBase_RequiredFieldsNotFilled,
		
		PersonalCertSetInfoVMBase_TitleAfterNotRecognized,
		
		PersonalCertSetInfoVMBase_TitleBeforeNotRecognized,
		
		PersonalCertSetInfoVMBase_WantToContinue,
		
		/// <summary>
		/// Value 235. Dev (103), Prod (235) and Test (467) are plain members like any other.
		/// Nothing in the enum groups them together.
		/// </summary>
		Prod,
		
		/// <summary>
		/// The ProfileTypes_ members take values 236 through 248 by position. ProfileTypes_None is
		/// 240 rather than 0, so it is not the default of this type.
		/// </summary>
		ProfileTypes_dalnevioElb,
		
		ProfileTypes_dalnevioFlexims,
		
		ProfileTypes_Employee,
		
		ProfileTypes_LegalEntity,
		
		ProfileTypes_None,
		
		ProfileTypes_OPERATOR,
		
		ProfileTypes_Physical,
		
		ProfileTypes_Pseudonym,
		
		ProfileTypes_QWAC,
		
		ProfileTypes_SelfEmployed,
		
		ProfileTypes_Server,
		
		ProfileTypes_SSL_DV,
		
		ProfileTypes_SSL_OV,
		
		ProfileVal_BusingessCategoryBadData,
		
		ProfileVal_BusingessCategoryIsEmpty,
		
		ProfileVal_CommonNameGeneralEmpty,
		
		ProfileVal_CommonNamePseudonymBadFormat,
		
		ProfileVal_CommonNamePseudonymEmpty,
		
		ProfileVal_CountryInvalidLength,
		
		ProfileVal_CountryNameEmpty,
		
		ProfileVal_GenericErr,
		
		ProfileVal_JobTitleLength,
		
		ProfileVal_JurisdictionCountryNameIsEmpty,
		
		ProfileVal_LocalityNameIsEmpty,
		
		ProfileVal_MandantOrgIdEmpty,
		
		ProfileVal_MandantOrgNameEmpty,
		
		ProfileVal_MandatarIdCardBadType,
		
		ProfileVal_MandatarOrgIdEmpty,
		
		ProfileVal_MandatarOrgNameEmpty,
		
		ProfileVal_MandatarSecondIdEmpty,
		
		ProfileVal_MandatarSecondIdLength,
		
		ProfileVal_OrgCountryIsEmpty,
		
		ProfileVal_OrgIdentifierBadFormat,
		
		ProfileVal_OrgIdentifierIsEmpty,
		
		ProfileVal_OrgNameIsEmpty,
		
		ProfileVal_OrgUnitNameLength,
		
		ProfileVal_PersonCommonNameLength,
		
		ProfileVal_PersonLastNameEmpty,
		
		ProfileVal_PersonNameEmpty,
		
		ProfileVal_PostalCodeIsEmpty,
		
		ProfileVal_PrimaryIdaCardBadPrefixSk,
		
		ProfileVal_PrimaryIdCardBadPrefix,
		
		ProfileVal_PrimaryIdCardIsEmpty,
		
		ProfileVal_ProvinceIsEmpty,
		
		ProfileVal_Psd2OrganizationIdentifierBadFormat,
		
		ProfileVal_Psd2OrganizationJobTitlesNotNull,
		
		ProfileVal_SslBadProfile,
		
		ProfileVal_SslCommonNameBadLength,
		
		ProfileVal_SslCommonNameWildcard,
		
		ProfileVal_StreetAddresIsEmpty,
		
		/// <summary>
		/// Value 286. Renewal_SelectCertificateView_PageTitle starts with "Renewal_", so it is
		/// placed away from the SelectCertificateView_ members further down.
		/// </summary>
		Renewal_SelectCertificateView_PageTitle,
		
		RenewSendedView_Copied,
		
		RenewSendedView_CopyRenewNumber,
		
		RenewSendedView_RenewReqNumber,
		
		RenewSendedView_RenewSended,
		
		/// <summary>
		/// Value 291. RequestFile and SelectReqTypeVM_ReqFile (349) are separate keys.
		/// </summary>
		RequestFile,
		
		RequestManager_UnsupportedKeyAlg,
		
		SaveLogToFileAsync_CreatingDiagnosticFile,
		
		SaveLogToFileAsync_ErrorWhileSavingFile,
		
		SaveLogToFileAsync_FileSavedTo,
		
		SaveRequestView_BtnCreateNextRequest,
		
		SaveRequestView_BtnExitApp,
		
		SaveRequestView_BtnSaveRequest,
		
		SaveRequestView_Here,
		
		SaveRequestView_ReqCreated,
		
		SaveRequestView_ReqGeneratedInfo,
		
		SaveRequestView_SaveReqTitle,
		
		SaveRequestView_SSLQwacInfoPart1,
		
		SaveRequestView_SslQwacInfoPart2,
		
		SaveRequestVM_ExitAppFailed,
		
		SaveRequestVM_ChooseReqSaveLocation,
		
		SaveRequestVM_ReqAlreadySavedPart1,
		
		SaveRequestVM_ReqAlreadySavedPart2,
		
		SaveRequestVM_ReqFileFilter,
		
		SaveRequestVM_ReqSaved,
		
		SaveRequestVM_ReqSaveFailed,
		
		SaveRequestVMBase_CreateAnotherReqQuestion,
		
		SaveRequestVMBase_CreateNextRequestFailed,
		
		SaveRequestVMBase_ExitAppQuestion,
		
		SaveRequestVMBase_OpenSslQwacLinkAsyncFailed,
		
		SaveRequestVMBase_ReqNotSaved,
		
		/// <summary>
		/// Value 317. SELECT, SEND (354), CANCEL (78) and UNDEF (468) are written in capitals, and
		/// they are separate from any mixed-case members with similar words.
		/// </summary>
		SELECT,
		
		SelectCardDialog_CardName,
		
		SelectCardDialog_CardNumber,
		
		SelectCardDialog_ReaderName,
		
		SelectCardDialog_SelectSmartCard,
		
		/// <summary>
		/// Value 322. SelectCardDialogSelectSmartCard2 has no underscore after "Dialog", so it is a
		/// different identifier from SelectCardDialog_SelectSmartCard (321).
		/// </summary>
		SelectCardDialogSelectSmartCard2,
		
		SelectCertificateV_CertTypeTabItem_Public,
		
		SelectCertificateV_CertTypeTabItem_Qualified,
		
		SelectCertificateView_All,
		
		SelectCertificateView_Filter,
		
		SelectCertificateView_OnSmartCard,
		
		SelectCertificateView_OnWinstore,
		
		SelectCertificateView_PageSubTitleText,
		
		SelectCertificateView_Refresh,
		
		SelectCertificateView_Renew,
		
		SelectCertificateView_Show,
		
		SelectCertificateView_ShownCertificates,
		
		SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound,
		
		SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound,
		
		SelectCertificateVMBase_LoadCertificatesAsync_Error,
		
		SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates,
		
		SelectCertificateVMBase_NoCertForRenewFound,
		
		SelectProfileView_Title,
		
		SelectProfileVMBase_GoNextFailed,
		
		SelectProfileVMBase_NoProfileSelected,
		
		SelectReqTypeView_AnyQuestions,
		
		SelectReqTypeView_BtnRenewalCert,
		
		SelectReqTypeView_BtnSendExistingReq,
		
		SelectReqTypeView_ContactUs,
		
		SelectReqTypeView_ScreenInfo,
		
		SelectReqTypeView_Title,
		
		SelectReqTypeVM_LoadExistingReqErr,
		
		SelectReqTypeVM_ReqFile,
		
		SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile,
		
		SelectReqTypeVMBase_GoNextFailed,
		
		SelectReqTypeVMBase_UnsupportedReqType,
		
		/// <summary>
		/// Value 353. SelectRetTypeView_Title and SelectReqTypeView_Title (347) are two members
		/// with different values.
		/// </summary>
		SelectRetTypeView_Title,
		
		SEND,
		
		SendExistingRequestView_LoadedRequest,
		
		SendExistingRequestView_PageTitle,
		
		SendExistingRequestView_SubTitleText,
		
		SendLogToEmailAsync_EmailBody,
		
		SendLogToEmailAsync_EmailSubject,
		
		SendLogToEmailAsync_ErrorSendMail,
		
		ServerCertSetInfoView_RegisterCountryTooltip,
		
		ServerCertSetInfoView_RegistrarNameTooltip,
		
		ServerCertSetInfoVMBase_DnsNameNotEqualToFirst,
		
		ServerCertSetInfoVMBase_DnsValidationFailedPart1,
		
		ServerCertSetInfoVMBase_DnsValidationFailedPart2,
		
		/// <summary>
		/// SetKeyInfoModes_Classic and SetKeyInfoModes_Expert are 366 and 367.
		/// </summary>
		SetKeyInfoModes_Classic,
		
		SetKeyInfoModes_Expert,
		
		SetKeyInfoView_AllowKeyStrongProt,
		
		SetKeyInfoView_AllowKeyStrongProtection,
		
		SetKeyInfoView_AllowPkEcport,
		
		SetKeyInfoView_CommercialKuEkuSettings,
		
		SetKeyInfoView_EccCurveType,
		
		SetKeyInfoView_ChallengePwdHelp,
		
		SetKeyInfoView_ChallengePwdHelpPart1,
		
		SetKeyInfoView_KeyType,
		
		SetKeyInfoView_OtherInfo,
		
		SetKeyInfoView_PssAlg,
		
		SetKeyInfoView_PssTooltip,
		
		SetKeyInfoView_QualifiedKuEkuTitle,
		
		SetKeyInfoView_SendCertInZip,
		
		SetKeyInfoView_TitleDescription,
		
		SetKeyInfoView_UniversalPrincipalName,
		
		SetKeyInfoVMBase_BadKUSettings,
		
		SetKeyInfoVMBase_CertPwdAllowedCharsErr,
		
		SetKeyInfoVMBase_FormIsNotValid,
		
		SetKeyInfoVMBase_GoNextFailed,
		
		SetKeyInfoVMBase_HideExpertItems,
		
		SetKeyInfoVMBase_HideExpertItemsFailed,
		
		SetKeyInfoVMBase_ChallegePwdIsRequired,
		
		SetKeyInfoVMBase_ChallengePwdIsShort,
		
		SetKeyInfoVMBase_ChallengePwdTooLong,
		
		SetKeyInfoVMBase_KcBadKUSettings,
		
		SetKeyInfoVMBase_NoEccCurveSelected,
		
		SetKeyInfoVMBase_NoKeyAlgAllowed,
		
		SetKeyInfoVMBase_NoKeyAlgSelected,
		
		SetKeyInfoVMBase_NoRsaLengthSelected,
		
		SetKeyInfoVMBase_NoStorageTypeSelected,
		
		SetKeyInfoVMBase_RepairErrors,
		
		SetKeyInfoVMBase_ShowExpertItems,
		
		SetKeyInfoVMBase_ShowExpertItemsFailed,
		
		/// <summary>
		/// Value 401. Like ProfileTypes_None, StorageTypes_None (402) is an ordinary non-zero
		/// member.
		/// </summary>
		StorageTypes_SymeLor,
		
		StorageTypes_None,
		
		StorageTypes_OtherSmartCard,
		
		StorageTypes_Software,
		
		SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed,
		
		SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard,
		
		SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest,
		
		SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError,
		
		/// <summary>
		/// Value 409. C# accepts Unicode letters in identifiers, so this name keeps its accented
		/// characters. ToString returns them unchanged, and Enum.Parse matches them only when given
		/// the same characters.
		/// </summary>
		SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret,
		
		/// <summary>
		/// Value 410. SummarryReqInfoVMBase_ChallengePwd is spelled with a double r and sorts
		/// before SummaryReqInfoView_BtnCreateReq (411), apart from the other SummaryReqInfoVMBase_
		/// members.
		/// </summary>
		SummarryReqInfoVMBase_ChallengePwd,
		
		SummaryReqInfoView_BtnCreateReq,
		
		SummaryReqInfoView_PageDesc,
		
		SummaryReqInfoView_Title,
		
		SummaryReqInfoVM_Mandant,
		
		SummaryReqInfoVM_Mandatar,
		
		SummaryReqInfoVMBase_CardReader,
		
		SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating,
		
		SummaryReqInfoVMBase_ContainerName,
		
		SummaryReqInfoVMBase_CreateRequestFailed,
		
		SummaryReqInfoVMBase_EccCurveType,
		
		SummaryReqInfoVMBase_Ekus,
		
		SummaryReqInfoVMBase_GeneratingReqGeneral,
		
		SummaryReqInfoVMBase_GeneratingReqKC,
		
		SummaryReqInfoVMBase_GeneratingReqQC,
		
		SummaryReqInfoVMBase_GettingsScInfo,
		
		SummaryReqInfoVMBase_InsertCardRequest,
		
		SummaryReqInfoVMBase_InsertOneOfThisCards,
		
		SummaryReqInfoVMBase_KeyAlg,
		
		SummaryReqInfoVMBase_KeyDetailsTitleKc,
		
		SummaryReqInfoVMBase_KeyDetailsTitleKcAuth,
		
		SummaryReqInfoVMBase_KeyGenFlags,
		
		SummaryReqInfoVMBase_KeyInfoTitleClassic,
		
		SummaryReqInfoVMBase_KeyInfoTitleMandate,
		
		SummaryReqInfoVMBase_KeyInfoTitleQc,
		
		SummaryReqInfoVMBase_KeySpec,
		
		SummaryReqInfoVMBase_KeySpecSign,
		
		SummaryReqInfoVMBase_KeySpecSignDecrypt,
		
		SummaryReqInfoVMBase_KeyUsage,
		
		SummaryReqInfoVMBase_NoSmartCardFound,
		
		SummaryReqInfoVMBase_NoSmartCardSelected,
		
		SummaryReqInfoVMBase_NoSupportedCardFound,
		
		SummaryReqInfoVMBase_PageTitle,
		
		SummaryReqInfoVMBase_ProviderName,
		
		SummaryReqInfoVMBase_ReqSubject,
		
		SummaryReqInfoVMBase_ReqType,
		
		SummaryReqInfoVMBase_RequiredReaderNoCardPart1,
		
		SummaryReqInfoVMBase_RequiredReaderNoCardPart2,
		
		SummaryReqInfoVMBase_RsaKeyLength,
		
		SummaryReqInfoVMBase_San,
		
		SummaryReqInfoVMBase_ScNotSupportedPart1,
		
		SummaryReqInfoVMBase_ScNotSupportedPart2,
		
		SummaryReqInfoVMBase_ScNotSupportedPart3,
		
		SummaryReqInfoVMBase_ScNotSupportedPart4,
		
		SummaryReqInfoVMBase_ScNotSupportedPart5,
		
		SummaryReqInfoVMBase_ScTipPart1,
		
		SummaryReqInfoVMBase_ScTipPart2,
		
		SummaryReqInfoVMBase_ScTipPart3,
		
		SummaryReqInfoVMBase_ScTipPart4,
		
		SummaryReqInfoVMBase_SendCertInZip,
		
		SummaryReqInfoVMBase_SigningAlg,
		
		SummaryReqInfoVMBase_SmartCardSearching,
		
		SummaryReqInfoVMBase_SubjectInfoKc,
		
		SummaryReqInfoVMBase_SubjectInfoTitleKcAuth,
		
		SummaryReqInfoVMBase_SubjectInfoTitleMandate,
		
		SummaryReqInfoVMBase_SubjectInfoTitleQc,
		
		/// <summary>
		/// Value 466. SuumaryReqInfoVM_Ikmpsv is placed after all the Summary members, in keeping
		/// with its spelling.
		/// </summary>
		SuumaryReqInfoVM_Ikmpsv,
		
		Test,
		
		UNDEF,
		
		UnexpectedError,
		
		UpgradeMsgYesNo_Part1,
		
		UpgradeTitle,
		
		/// <summary>
		/// The Validation_ members (478 to 481) and the ValidationHelper_ members (482 to 484) form
		/// separate runs. Adding one to either run shifts the values of everything after it.
		/// </summary>
		Validation_FieldIsRequired,
		
		Validation_LengthFiveToTwenty,
		
		Validation_OnlyAphanumerical,
		
		Validation_OnlyDigits,
		
		ValidationHelper_BirthNumberBadYear,
		
		ValidationHelper_BirthNumberInvalidDay,
		
		ValidationHelper_BirthNumberInvalidMonth,
		
		ValidationHelper_BirthNumberIsRequired,
		
		ValidationHelper_BirthNumberMaxLength,
		
		ValidationHelper_BirthNumberNotDivisible,
		
		ValidationHelper_BirthNumberOnlyDigits,
		
		ValidationHelper_InvalidDate,
		
		ValidationHelper_PersonalIdEndIsFOrbidden,
		
		/// <summary>
		/// Value 485. The trailing digit 0 and the accented letters are part of the identifier
		/// itself, as with the other non-ASCII member above.
		/// </summary>
		ViewCertificate_PřiZobrazováníCertifikátuDošloKChybě0,
		
		WaitDlg_UpdateCheckMsg,
		
		/// <summary>
		/// Yes is the last member, at value 487. Any integer cast to this enum that lies outside 0
		/// to 487 has no name, and ToString returns its digits instead. The trailing comma is
		/// allowed in C# enum declarations and has no effect.
		/// </summary>
		Yes,
	}
}
