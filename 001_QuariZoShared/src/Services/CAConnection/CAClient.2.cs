/*
 * Posts XML text to CA endpoints over a single HttpClient and turns the XML answer into typed
 * objects. PostCARequestAsync does the transport: it sends the body, accepts only status 200, and
 * deserializes the response stream with XMLUtil. PostRenewalRequestAsync picks the renewal script
 * URL from the configured environment and certificate kind, calls PostCARequestAsync with
 * RenewAnswer, and reduces the answer to a request ID or an exception. The injected HttpClient is
 * owned by this object and is disposed with it.
 */
using System.Text;
using System.Net;
using System.Net.Http.Headers;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.CAConnection.Answers.ICARenewalAnswer;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Utils;

namespace QuariZo.Shared.Services.CAConnection
{
    public class CAClient : ICAClient, IDisposable
    {
        private readonly ILogger<CAClient> _log;
        private readonly HttpClient _httpClient;
        private readonly NCConfigManager _configManager;

        #region Dispose

        /// <summary>
        /// Set after the first Dispose, so repeated calls do nothing and the HttpClient is disposed
        /// only once.
        /// </summary>
        private bool _disposedValue;

        #region IDisposable imp

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                // The HttpClient is released only on the explicit Dispose path; with disposing
                // false only the flag is set.
                if (disposing)
                {
                    _httpClient?.Dispose();
                }
                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        public CAClient(
            ILogger<CAClient> log,
            HttpClient httpClient,
            NCConfigManager configManager
            )
        {
            _log = log ?? throw new ArgumentNullException(nameof(log));
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _configManager = configManager;
        }

        /// <summary>
        /// Sends an asynchronous Post request to CA
        /// </summary>
        /// <typeparam name="T">deserialization type of received content</typeparam>
        /// <param name="url">url for CA</param>
        /// <param name="content">XML content to send in string format</param>
        /// <exception cref="HttpStatusException"></exception>
        /// <exception cref="Exception"></exception>
        public async Task<T?> PostCARequestAsync<T>(string url, string content)
        {
            try
            {
                _log.LogInformation("PostCARequest<T>(string url, string content)");
                _log.LogDebug("url: {u}\r\ncontent: {c}", url, content);

                var request = new HttpRequestMessage(HttpMethod.Post, url);

                // The body goes out as text/plain. The length header is the UTF-8 byte count, not
                // the character count, which matches StringContent's default UTF-8 encoding, so a
                // body of "é" is sent with Content-Length 2.
                var stringContent = new StringContent(content);
                stringContent.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
                stringContent.Headers.ContentLength = Encoding.UTF8.GetByteCount(content);
                request.Content = stringContent;

                // Both settings are shared state. ExpectContinue goes on the client's default
                // headers and stays on for every later request through this HttpClient, and
                // SecurityProtocol is a process-wide static.
                _httpClient.DefaultRequestHeaders.ExpectContinue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var response = await _httpClient.SendAsync(request);
                _log.LogDebug("response in JSON: {r}", response.ToJson());

                // Only exactly 200 counts as success, so another 2xx such as 204 also raises
                // HttpStatusException; a fallback text is used when the reason phrase is null.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    _log.LogError("CA returned status: {r}", response.StatusCode);
                    throw new HttpStatusException(response.StatusCode,
                        response.ReasonPhrase ?? "No reason was given.");
                }

                using Stream stream = await response.Content.ReadAsStreamAsync();
                // A null deserialization result is returned as is.
                var caResponse = XMLUtil.DeserializeXml<T>(stream);
                _log.LogInformation("PostCARequest<T>(string url, string content, int timeout = 40) - OK");
                return caResponse;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                _log.LogError("An error occured when deserializing response from the server.");
                throw;
            }
            catch (HttpStatusException)
            {
                // The HttpStatusException thrown above for a non-200 status lands here and is
                // rethrown unchanged. This clause must stay ahead of the general catch, or that
                // exception would be wrapped.
                _log.LogError("An error occured during communication with the server.");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a transport error, is logged with its HResult in hex
                // and replaced by a plain Exception carrying only the original message text, so
                // its type and inner details do not reach the caller.
                _log.LogError("Exception occurred while trying to communicate with CA: {msg} error code - 0x{code}", 
                    ex.Message, ex.HResult.ToString("X2"));
                throw new Exception("Exception occurred while trying to communicate with CA: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends an asynchronous Post request to the CA renewal script for certificate renewal.
        /// Environment is determined from <see cref="NCConfigManager"/>
        /// </summary>
        /// <param name="content">XML request for renewal</param>
        /// <param name="publicCert">determines certificate type. <see langword="true"/> for public or 
        /// <see langword="false"/> for non-public.</param>
        /// <returns>Renewal request ID</returns>
        public async Task<string> PostRenewalRequestAsync(string content, bool publicCert = false)
        {
            _log.LogInformation($"{nameof(PostRenewalRequestAsync)}(string content, bool publicCert = false, int timeout = 40)");
            _log.LogDebug("content: {c}\r\npublicCert: {p}", content, publicCert);
            try
            {
                _log.LogDebug("Getting Renreq3 URL");
                // Each environment holds a Sica and a Qica URL; publicCert true selects Sica and
                // false selects Qica.
                var urlsList = _configManager.Config.RenewalSettings.RenewalScript;

                // An environment value not listed here falls back to the Prod URLs, so a public
                // certificate in an unlisted environment still posts to Prod.Sica.
                string url = _configManager.Config.Environment switch
                {
                    AppEnvironment.Prod => publicCert ? urlsList.Prod.Sica : urlsList.Prod.Qica,
                    AppEnvironment.Test => publicCert ? urlsList.Test.Sica : urlsList.Test.Qica,
                    AppEnvironment.Dev => publicCert ? urlsList.Dev.Sica : urlsList.Dev.Qica,
                    _ => publicCert ? urlsList.Prod.Sica : urlsList.Prod.Qica,
                };
                _log.LogDebug("Renreq3 url: {}", url);

                var result = await PostCARequestAsync<RenewAnswer>(url, content);
                // The method returns only a non-empty request ID; every other outcome, starting
                // with a null answer, throws.
                if (result is null)
                {
                    _log.LogError("Server response could not be parsed.");
                    throw new Exception("Server response was empty.");
                }

                // A non-empty request ID wins: if the answer carries both an OK ID and an error
                // message, the ID is returned and the error is ignored.
                if (!string.IsNullOrEmpty(result?.Answer?.Body?.OK?.ReqID?.ID))
                {
                    _log.LogDebug("Request ID: {id}", result.Answer.Body.OK.ReqID.ID);
                    _log.LogInformation($"{nameof(PostRenewalRequestAsync)}(string url, string content, int timeout = 40) - OK");

                    return result.Answer.Body.OK.ReqID.ID;
                }

                // Without an ID, a non-empty error message becomes a CAAnswerException carrying
                // the body's Status along with the message.
                if (!string.IsNullOrEmpty(result?.Answer?.Body?.Error?.Message))
                {
                    _log.LogError("Server returned error message: {msg}", result.Answer.Body.Error.Message);
                    throw new CAAnswerException(result.Answer.Body.Status, result.Answer.Body.Error.Message);
                }

                // An answer with neither an ID nor an error message is treated as a failure
                // instead of returning an empty string.
                _log.LogError("Server response contained no readable data.");
                throw new Exception("Server response contained no readable data.");
            }
            catch { throw; }
        }
    }
}
