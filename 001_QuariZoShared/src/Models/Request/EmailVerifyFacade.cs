/*
 * Passes email-verification calls through to the CA client and logs before and after each one. One
 * call asks whether an email and common name pair is verified; the other asks the CA to create a
 * verification request. Results and exceptions from the client are returned unchanged, with no
 * retry or catch.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.CAConnection;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Models.Request;

public class EmailVerifyFacade: IEmailVerifyFacade
{
    private readonly ILogger<EmailVerifyFacade> _log;
    private readonly ICAClient _caClient;

    public EmailVerifyFacade(ILogger<EmailVerifyFacade> log, NCConfigManager configManager,
        RequestManager reqManager, ICAClient caClient)
    {
        _log = log;
        _caClient = caClient;
    }

    public async Task<bool> IsEmailVerifiedAsync(string email, string commonName)
    {
        _log.LogInformation("Checking email verification for {Email} and common name {CommonName}", 
            email, commonName);

        var response = await _caClient.IsEmailVerifiedAsync(email, commonName);

        // Logs the result as a word rather than the raw boolean.
        _log.LogInformation("Email verification result: {Result}", 
            response ? "verified" : "not verified");
        
        return response;
    }

    public async Task CreateEmailVerifyRequestAsync(string email, string commonName)
    {
        _log.LogInformation("Creating email verification request for {Email} and common name {CommonName}", 
            email, commonName);

        await _caClient.CreateEmailVerifyRequestAsync(email, commonName);
        
        // Reached only after the client call completes, so a throwing call skips this line.
        _log.LogInformation("Email verification request created");
    }
}
