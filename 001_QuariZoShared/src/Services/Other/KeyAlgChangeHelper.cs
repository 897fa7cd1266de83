/*
 * Drives the renewal step in which a changed key algorithm requires a signed agreement.
 * GetInfoAboutKeyAlgChangeOptionsAsync fetches BICA renewal data, and IsAgreementRequired decides
 * whether an agreement is needed. ProcessCertAgreement downloads, previews and signs the
 * agreement, and the storage methods then build and post the request body. A CertificateAgreement
 * object carries state between these calls. Its flags let ProcessCertAgreement skip steps already
 * done on an earlier attempt, and the signed data it holds is passed on when the storage body is
 * built.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.BicaRestConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.StorageRestConnection;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Services.Other;

public class KeyAlgChangeHelper(ILogger<KeyAlgChangeHelper> logger, IMsgDialog dialog, IBicaRestService bicaRestService,
    FileProvider fileProvider, NCConfigManager configManager, IDocumentSignService documentSignService,
    ICertificateStoreHelper certificateStoreHelper, IStorageRestService storageRestService, ILocProv locProv)
{
    public Task<BicaCertificateInfoModel> GetInfoAboutKeyAlgChangeOptionsAsync(CertificateModel certificate)
    {
        return bicaRestService.GetRenewalInfoAboutCertificateAsync(certificate.Icapki2Cert.Properties.SN_DEC);
    }

    /// <summary>
    /// All three conditions must hold. For example, an algorithm change on a card CSP returns false
    /// when the renewal is not on a QSCD.
    /// </summary>
    public bool IsAgreementRequired(bool keyAlgorithmChanged, bool selectedCspIsCard, bool renewalIsOnQscd)
    {
        return keyAlgorithmChanged && selectedCspIsCard && renewalIsOnQscd;
    }

    public async Task<bool> ProcessCertAgreement(CertificateAgreement certAgreement, CertificateModel selectedCert)
    {
        logger.LogInformation("Key algorithm agreement is required in renewal process. Starting to process agreement");
        
        // Data is fetched only when the agreement is not marked downloaded, and the certificate's
        // decimal serial number selects it.
        if (certAgreement.IsDownloaded == false)
        {
            await dialog.ShowWaitDialogAsync(locProv.GetVal("KeyAlgChangeHelper_ProcessCertAgreement_DownloadingAgreement"));
            logger.LogInformation("Key algorithm agreement not yet downloaded. Downloading aggreement now...");
            certAgreement.Data = await bicaRestService.GetKeyChangeAlgorithmAgreementAsync(selectedCert.Icapki2Cert.Properties.SN_DEC);
            logger.LogInformation("Agreement sucessfully obtained");
        }
        
        if (certAgreement.IsPreviewed == false)
        {
            logger.LogInformation("Showing agreement preview...");
            await dialog.ShowWaitDialogAsync(locProv.GetVal("KeyAlgChangeHelper_ProcessCertAgreement_ShowingPreview"));
            // The PDF is written to a temp file because the preview dialog takes a path rather
            // than bytes.
            var path = await fileProvider.SaveFileToTempFolder(certAgreement.Data, ".pdf");
            // The dialog's answer is stored as IsPreviewed. A declined preview leaves the flag
            // false, so a later call shows the preview again.
            certAgreement.IsPreviewed = await dialog.ShowPdfPreviewConfirmDialogAsync(path);
            
            if (certAgreement.IsPreviewed == false)
            {
                await dialog.ShowInfoAsync(locProv.GetVal("KeyAlgChangeHelper_ProcessCertAgreement_AgreementNotConfirmed"));
                // Returning false without signing tells the caller that the user did not confirm
                // the agreement.
                return false;
            }
        }
        else
        {
            logger.LogInformation("Agreement already previewed. Skipping preview");
        }
        
        logger.LogInformation("Signing agreement with renewal certificate...");
        await dialog.ShowWaitDialogAsync(locProv.GetVal("KeyAlgChangeHelper_ProcessCertAgreement_Signing"));
        // The signer is initialized for the current environment only if it is not already
        // initialized for it, and always before any signing below.
        if (documentSignService.IsSignerInitialized(configManager.Config.Environment.GetValueOrDefault()) == false)
        {
            logger.LogInformation("DocSigner not yet initialized. Initializing signer now...");
            await documentSignService.InitAsync(configManager.Config.Environment.GetValueOrDefault(), configManager.Config.AdvIcaSigner2);
        }
        
        
        // The certificate is looked up in the store rather than taken from the model. That store
        // copy signs both the PDF and the external signature.
        var signingCertWithPrivKey = await certificateStoreHelper.GetCertificateFromStoreAsync(selectedCert.X509Certificate, true);
        // Order matters: the PDF is first signed in PAdES-T form, and the CAdES-T signature is
        // then made over that signed PDF, not over the original data.
        certAgreement.SignedData = await documentSignService.SignPdfWithPadesTAsync(certAgreement.Data, signingCertWithPrivKey);
        certAgreement.ExternalSignature =
            await documentSignService.SignCadesTAsync(certAgreement.SignedData, signingCertWithPrivKey);

        logger.LogInformation("Agreement signed");
        return true;
    }

    public async Task<string> GetStorageReqBodyForAgreementAsync(CertificateModel renewalCert, BicaCertificateInfoModel bicaCertInfo, CertificateAgreement certAgreement)
    {
        var signingCert = await certificateStoreHelper.GetCertificateFromStoreAsync(renewalCert.X509Certificate, true);
        return await storageRestService.CreateRenewalAlgorithmChangeBodyAsync(renewalCert, signingCert, bicaCertInfo, certAgreement);
    }

    /// <summary>
    /// Overload for callers that hold the certificate model; it only extracts CertType.
    /// </summary>
    public Task SendAgreementAsync(CertificateModel renewalCert, string reqId, string body)
    {
        return SendAgreementAsync(renewalCert.CertType, reqId, body);
    }
    
    public async Task SendAgreementAsync(CertificateType certType, string reqId, string body)
    {
        logger.LogInformation("Certificate renew key algorithm change agreement is required. Sending agreement to Storage...");
        // A flag for whether the certificate type is qualified is sent along with the request ID
        // and the prepared body.
        await storageRestService.PostRewewaAlgorithmChangeAgreementAsync(reqId, certType.IsQualified(), body);
    }
}
