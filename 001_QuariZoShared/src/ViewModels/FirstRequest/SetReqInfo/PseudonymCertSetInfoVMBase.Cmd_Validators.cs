/*
 * Moves the pseudonym certificate request from the applicant-data page to key setup. GoNextAsync
 * first checks the applicant, address and, for IK MPSV requests, certificate models. For a PNO
 * type it asks the user about a suspicious birth number. It then builds the certificate names and
 * validates them against the profile, for the master request and, in twins mode, the slave request
 * too. The results, XML user data and an optional e-mail SAN are stored on the request manager
 * before navigating. PrintValidationErrorsAsync turns profile errors into one dialog message, and
 * any exception ends in an error dialog.
 */
using ICA.CertificateProfiles.CertificateData;
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.UserData;
using Microsoft.Extensions.Logging;
using System.Text;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;
/*
 * Cmds, Validation
 */
public partial class PseudonymCertSetInfoVMBase
{
    /// <summary>
    /// Each error gets one line with its localized resource text. When that text is blank, the line
    /// falls back to "PropertyName - ErrorMessage". The lines sit between localized header and
    /// footer parts.
    /// </summary>
    private async Task PrintValidationErrorsAsync(ICA.CertificateProfiles.Validators.ValidationErrorCollection errors)
    {
        _log.LogWarning("Validation FAILED!!! Displaying errors");
        StringBuilder sb = new ();
        sb.Append($"{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart1")}:{Environment.NewLine}{Environment.NewLine}");
        foreach (var err in errors)
        {
            string locErrMsg = _locProv.GetVal(err.ErrMsgResKey);
            if (!string.IsNullOrWhiteSpace(locErrMsg))
            {
                sb.AppendLine(locErrMsg);
            }
            else
            {
                sb.AppendLine($"{err.PropertyName} - {err.ErrorMessage}");
            }
        }
        sb.Append($"{Environment.NewLine}{ _locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart2")}");
        await _msgService.ShowErrorAsync(sb.ToString());
    }

    protected async Task GoNextAsync()
    {
        try
        {
            _log.LogInformation("GoNextAsync()");

            // All three results are computed before the combined test, so each model's IsValid
            // runs even when an earlier one fails.
            bool isValid = ApplicantInfo.IsValid();
            bool isAddressValid = AddressInfo.IsValid();
            bool isCertValid = true;

            // Certificate info is only validated for IK MPSV requests; otherwise isCertValid stays
            // true and cannot block the step.
            if (CertificateInfo.IsSkIkMpsv?.Value == true)
            {
                isCertValid = CertificateInfo.IsValid();
            }

            if (!isValid || !isAddressValid || !isCertValid)
            {
                _log.LogWarning("Field are invalid. Canncelling GoNext");
                _snackService.ShowDefaultSnack(_locProv.GetVal("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled"), 6000);
                return;
            }

            //special code for SK IKMPSV certificates. check if S/N is birth number
            if (CertificateInfo.IsSkIkMpsv?.Value == true && CertificateInfo.Sn1Type?.Value == "PNO")
            {
                _log.LogInformation("SK IKMPSV is setted. validating special sn values...");
                // A non-blank result means the birth number failed the check. This is only a
                // warning: the user can confirm and continue, and only answering no cancels the
                // step.
                string? bnErr = Utils.ValidationHelper.ValidatePersonalIdNumber(CertificateInfo?.Sn1Value?.Value, _locProv);

                if (!string.IsNullOrWhiteSpace(bnErr))
                {
                    if (!await _msgService.ShowQuestionAsync($"{_locProv.GetVal("PersonalCertSetInfoVMBase_BirthNumberErr")} - {bnErr}{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_WantToContinue")}"))
                    {
                        _log.LogWarning("SK MPSV, sn are invalid. Cancelling GoNext");
                        return;
                    }
                    else
                    {
                        _log.LogWarning("SK MPSV sn with birth number is probably incorrect, but user want to continue in request creation");
                    }
                }
            }

            //validate request against user data
            bool isProfileValid = false;
            ICA.CertificateProfiles.Validators.ValidationErrorCollection? errors = null;
            _log.LogInformation("Pseudonym - Validating data against profile validator...");
            // The step fails if the out flag is false or if any error was returned, even when the
            // flag is true.
            var validatedX509Names = _reqManager.MakeAndValidatePseudonymCertificate(_reqManager.ReqInfo, ApplicantInfo, AddressInfo, out isProfileValid, out errors);


            if (!isProfileValid || errors?.Count > 0)
            {
                await PrintValidationErrorsAsync(errors);
                return;
            }

            // ReqItems is only replaced after profile validation passes, so a failed attempt
            // leaves the earlier items in place.
            _reqManager.ReqInfo.ReqItems = validatedX509Names;

            _log.LogInformation("MasterRequest - Creating xml user data...");
            _reqManager.ReqInfo.XmlReqUserData = Utils.TalnevoRequestUtils.GetUserElement(_reqManager.ReqInfo, ApplicantInfo, null, AddressInfo, CertificateInfo);

            // This copies IsIkMpsv, which is a different field from the IsSkIkMpsv flag checked
            // above.
            _reqManager.ReqInfo.IsIkMpsv = CertificateInfo?.IsIkMpsv?.Value;

            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                //validate request against user data
                bool isSlaveErr = false;
                errors = new ();
                _log.LogInformation("Req is Twins - validatin slave req part...");
                var validatedSlaveX509Names = _reqManager.MakeAndValidatePseudonymCertificate(_reqManager.SlaveReqInfo, ApplicantInfo, AddressInfo, out isSlaveErr, out errors);

                // The slave part is validated against the same applicant and address data. When it
                // fails, the master ReqItems and XmlReqUserData have already been written.
                if (!isSlaveErr || errors?.Count > 0)
                {
                    await PrintValidationErrorsAsync(errors);
                    return ;
                }

                _log.LogInformation("SlaveRequest - Creating xml user data...");
                _reqManager!.SlaveReqInfo!.ReqItems = validatedSlaveX509Names;
                _reqManager.SlaveReqInfo.XmlReqUserData = Utils.TalnevoRequestUtils.GetUserElement(_reqManager.SlaveReqInfo, ApplicantInfo, null, AddressInfo, CertificateInfo);
            }

            if (!string.IsNullOrWhiteSpace(ApplicantInfo?.Email?.Value))
            {
                _log.LogInformation("Email is setted. Creating SAN...");
                // Builds a non-critical SAN with one e-mail general name. In twins mode the same
                // instance is assigned to the slave request as well.
                var san = new ICA.NET.ICAPKI2.Builders.Other.SubjectAlternativeNameBuilder()
                        .SetCritical(false)
                        .AddGeneralName(new GeneralNameModel(ICA.NET.ICAPKI2.Enums.OpenSslGeneralNameType.Email, ApplicantInfo.Email.Value))
                        .Build();

                _reqManager.ReqInfo.San = san;

                //san for slave!
                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    _reqManager.SlaveReqInfo.San = san;
                }
            }

            _log.LogInformation("Continuing on next step (SetKeyInfo)");
            // Navigation is reached only when every check above passed; each earlier return leaves
            // the user on the current page.
            _navManager.SetUc(Models.Navigation.PageNames.SetKeyInfo, true, false);
        }
        catch (Exception ex)
        {
            // Any exception thrown in the steps above ends here, and its message is appended to
            // the localized failure text.
            _log.LogError(ex, "GoNexAsync FAILED!!!");
            await _msgService.ShowErrorAsync($"{_locProv.GetVal("PersonalCertSetInfoVMBase_GoNextFailed")} - {ex.Message}");
        }
    }
}
