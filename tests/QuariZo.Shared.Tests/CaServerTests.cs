/*
 * Runs the CA client against the in-process CA replacement and checks results in the server's own
 * CaServerState, fetched from its service provider. Each test starts a fresh RenewalRig and
 * server, issues an old certificate where needed and drives the renewal up to the finish page. It
 * then compares what the server stored with what the recording dialog and navigation saw.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Utils;
using QuariZo.Stubs.CaServer;
using static QuariZo.Shared.Tests.RenewalTests;

namespace QuariZo.Shared.Tests;

// The CA client against the CA replacement started on 127.0.0.1: J16 (send a renewal), J18 (send a
// saved request file) and the e-mail check of J5.
[Collection(RenewalRig.Collection)]
public class CaServerTests
{
    /// <summary>
    /// A qualified old certificate must give a request recorded with CA type Q, a non-qualified one
    /// S.
    /// </summary>
    [Theory]
    [InlineData(true, "Q")]
    [InlineData(false, "S")]
    public async Task J16_RenewalSentToCa_RequestIdShown(bool qualified, string caType)
    {
        await using var rig = new RenewalRig();
        var server = await rig.StartCaAsync();
        var old = rig.Issue("Jan Novak", RenewalRig.ProdPolicy, qualified, onCard: true);

        var (_, finish) = await rig.RenewUpToFinishAsync(old);
        await Run(finish.FinishRenewalCommand, true);

        Assert.Empty(rig.Dialog.Errors);
        // ShownReqId, the number the finish page displays, must be the key of the stored request,
        // so the shown id is checked against the server and not just for presence.
        var record = server.Services.GetRequiredService<CaServerState>().Requests[long.Parse(finish.ShownReqId!)];
        Assert.Equal(caType, record.CaType);
        var part = Assert.Single(record.Parts);
        // The single part must be signed by the very certificate being renewed.
        Assert.Equal((old.SerialNumber, "1234", "zip"), (part.SignerSerialNumber, part.CardNumber, part.CertSend));
        Assert.Equal(PageNames.SelectRequestType, rig.Nav.Pages[^1]);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task J18_SavedRequestFileSent_BrokenSignatureGivesCaError(bool breakSignature)
    {
        await using var rig = new RenewalRig();
        var server = await rig.StartCaAsync();
        var old = rig.Issue("Jan Novak", RenewalRig.ProdPolicy, qualified: true, onCard: true);
        var (_, finish) = await rig.RenewUpToFinishAsync(old);
        // Run with false leaves the request in finish.SavedFile. The intact case later finds
        // exactly one stored request, so this step sends nothing to the CA.
        await Run(finish.FinishRenewalCommand, false);
        if (breakSignature)
        {
            var text = RenewalRequestUtils.ParseRequest(File.ReadAllText(finish.SavedFile!), out var type);
            var der = Convert.FromBase64String(text.Replace("-----BEGIN PKCS7-----", "").Replace("-----END PKCS7-----", ""));
            // Flipping the low bit of the last DER byte changes the signed content but no length.
            // The type prefix is written back so the file still loads as a request.
            der[^1] ^= 1;
            File.WriteAllBytes(finish.SavedFile!, Encoding.UTF8.GetBytes(RenewalRequestUtils.PrefixCertificateTypeToRequest(type,
                $"-----BEGIN PKCS7-----\n{Convert.ToBase64String(der)}\n-----END PKCS7-----")));
        }

        var send = rig.Nav.Open<SendExistingRequestVM>(PageNames.SendExistingRequest);
        await send.LoadRequestFromFileAsync(finish.SavedFile!);
        await Run(send.SendRequestCommand!);

        var requests = server.Services.GetRequiredService<CaServerState>().Requests;
        if (breakSignature)
        {
            // The CA refuses the altered request: nothing is stored, and the one error shown
            // carries the bad-signature code.
            Assert.Empty(requests);
            Assert.Contains(CaErrorCodes.BadSignature, Assert.Single(rig.Dialog.Errors));
        }
        else
        {
            Assert.Contains(Assert.Single(requests.Keys).ToString(), Assert.Single(rig.Dialog.Infos));
            Assert.Equal((PageNames.SelectRequestType, false), (rig.Nav.Pages[^1], rig.Nav.CanGoBack)); // not back to the sent request
        }
    }

    [Fact]
    public async Task J5_EmailCheck_VerifiedOnlyAfterOtpConfirmed()
    {
        await using var rig = new RenewalRig();
        var server = await rig.StartCaAsync();
        var client = rig.CaClient;

        Assert.False(await client.IsEmailVerifiedAsync(RenewalRig.Email, "Jan Novak"));
        await client.CreateEmailVerifyRequestAsync(RenewalRig.Email, "Jan Novak");
        Assert.False(await client.IsEmailVerifiedAsync(RenewalRig.Email, "Jan Novak")); // not_checked: the code is not confirmed yet
        var state = server.Services.GetRequiredService<CaServerState>();
        // The one-time code is read straight from the server state under the e-mail and name key
        // and confirmed there, so no mail is needed.
        Assert.True(Otp4ev.Confirm(state, RenewalRig.Email, "Jan Novak", state.Otp[OtpKey.Of(RenewalRig.Email, "Jan Novak")].Otp));
        Assert.True(await client.IsEmailVerifiedAsync(RenewalRig.Email, "Jan Novak"));
    }
}
