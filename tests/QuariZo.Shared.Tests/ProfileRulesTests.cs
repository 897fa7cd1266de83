/*
 * Builds subjects through RequestManager's personal and server builders. It checks either the
 * OID=value list they return or the resource keys of their validation errors. It then checks that
 * a started wizard's applicant e-mail field reports bad values with the page's localized message.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;

namespace QuariZo.Shared.Tests;

// The profile rules the data pages rest on: the subject the profile builds and the errors the page shows.
[Collection("Wizard")]
public class ProfileRulesTests
{
    [Theory]
    [InlineData(RequestTypes.S_PE, "Jan", "Novák", "2.5.4.3=Jan Novák|2.5.4.42=Jan|2.5.4.4=Novák|2.5.4.6=CZ", "")]
    [InlineData(RequestTypes.S_PE, "Jan", "", "", "ProfileVal_PersonLastNameEmpty")]
    [InlineData(RequestTypes.S_SSL_DV, "www.example.com", null, "2.5.4.3=www.example.com|2.5.4.6=CZ", "")]
    [InlineData(RequestTypes.S_SSL_DV, "", null, "", "ProfileVal_CommonNameGeneralEmpty")]
    public void Subject_NamesInOrderOrErrorKey(RequestTypes type, string first, string? last, string names, string errorKey)
    {
        var req = new RequestManager(TestApp.Log<RequestManager>(), new TestLocProv(), TestApp.LoadConfig(), null!) { GeneralReqInfo = new MasterReqModel() };
        req.ReqInfo.RequestType = type;
        req.ReqInfo.ProfileType = type == RequestTypes.S_PE ? ProfileTypes.NATURAL_PERSON : ProfileTypes.SSL_DV;
        var person = new PersonInfoModel { Country = new() { Value = "CZ" } };
        (last == null ? person.CommonName = new() : person.FirstName = new()).Value = first;
        person.LastName = new() { Value = last };

        var subject = type == RequestTypes.S_PE
            ? req.MakeAndValidatePersonalCertificate(req.ReqInfo, person, new(), new(), new(), new(), out var valid, out var errors)
            : req.MakeAndValidateServerCertificate(person, new(), new(), new(), new(), out valid, out errors);

        Assert.Equal(errorKey == "", valid);
        // All error keys are joined with '|', so an extra error fails the match even when the
        // expected one is present.
        Assert.Equal(errorKey, string.Join("|", errors.Select(x => x.ErrMsgResKey)));
        if (valid)
            Assert.Equal(names, string.Join("|", subject.Select(x => $"{x.OID}={x.Data}")));
    }

    [Theory]
    [InlineData("S-PE", ProfileTypes.NATURAL_PERSON, "", "Validation_FieldIsRequired")]
    [InlineData("S-PE", ProfileTypes.NATURAL_PERSON, "jan@", "ApplicantData_Email_Invalid")]
    [InlineData("S-PE", ProfileTypes.PSEUDONYM, "jan@example", "ApplicantData_Email_Invalid")]
    [InlineData("S-SSL-DV", ProfileTypes.SSL_DV, "a b@example.com", "ApplicantData_Email_Invalid")]
    public async Task EmailField_ReportedWithThePageKey(string type, ProfileTypes profile, string email, string key)
    {
        await using var w = await Wizard.StartAsync();
        await w.SelectAsync(type, profile);
        var field = w.Config.Config.UserDataSettings.ApplicantInfo.Email;
        // Required and validation are switched on here so the outcome does not hang on the shipped
        // settings for this field.
        field.IsRequired = true;
        field.ValidationEnabled = true;
        field.Value = email;

        Assert.False(field.IsValid);
        // Trailing periods are trimmed on both sides, so only the wording has to match.
        Assert.Equal(w.Loc.GetVal(key).TrimEnd('.'), field.Error.TrimEnd('.'));
    }
}
