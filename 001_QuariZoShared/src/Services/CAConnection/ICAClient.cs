using System;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.CAConnection
{
    /// <summary>
    /// Disposable, so callers should release it when they have finished.
    /// </summary>
    public interface ICAClient : IDisposable
    {
        /// <summary>
        /// Posts the content to the given url and deserializes the response into T.
        /// </summary>
        Task<T> PostCARequestAsync<T>(string url, string content);


        /// <summary>
        /// publicCert switches the call to public certificate renewal.
        /// </summary>
        Task<string> PostRenewalRequestAsync(string content, bool publicCert = false);

        /// <summary>
        /// True when the CA has a verification of the e-mail for the common name (checked or
        /// pending).
        /// </summary>
        Task<bool> IsEmailVerifiedAsync(string email, string commonName);

        /// <summary>
        /// Asks the CA to send the verification code to the e-mail.
        /// </summary>
        Task CreateEmailVerifyRequestAsync(string email, string commonName);
    }
}
