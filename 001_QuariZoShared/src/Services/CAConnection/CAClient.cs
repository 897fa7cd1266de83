/*
 * Posts XML requests to certification-authority endpoints over the injected HttpClient and
 * deserializes their XML answers. PostCARequestAsync is the shared transport. The renewal method
 * and the two email-check methods each choose an endpoint from NCConfigManager for the configured
 * environment, send a prepared XML body, and turn the answer's OK or Error part into a result or a
 * CAAnswerException. The email-check bodies are first wrapped in a common envelope by
 * Otp4evRequest. The HttpClient is disposed together with this class.
 */
using System.Text;
using Microsoft.Extensions.Logging;

using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.CAConnection.Answers;
using QuariZo.Shared.Services.CAConnection.Answers.EmailCheck;
using QuariZo.Shared.Services.CAConnection.Answers.EmailCheckCreate;
using QuariZo.Shared.Services.CAConnection.Requests.CARequests;
using QuariZo.Shared.Services.CAConnection.Requests.CARequests.EmailCheck;
using QuariZo.Shared.Services.CAConnection.Requests.CARequests.EmailCheckCreate;
using QuariZo.Shared.Utils;
using Header = QuariZo.Shared.Services.CAConnection.Requests.CARequests.Header;
using Type = QuariZo.Shared.Services.CAConnection.Requests.CARequests.Type;
using RenewAnswer = QuariZo.Shared.Services.CAConnection.Answers.ICARenewalAnswer.RenewAnswer;

namespace QuariZo.Shared.Services.CAConnection
{
	public class CAClient : ICAClient, IDisposable
	{
		private readonly ILogger<CAClient> _log;
		private readonly HttpClient _httpClient;
		private readonly NCConfigManager _configManager;

		const string OID_PKCS7_DATA = "1.2.840.113549.1.7.1";

		#region Constructors
		/// <summary>
		/// log and httpClient are required. configManager is stored without a null check and is
		/// only read later, when a renewal or email-check method builds its URL or body.
		/// </summary>
		public CAClient(ILogger<CAClient> log, HttpClient httpClient, NCConfigManager configManager)
		{
			_log = log ?? throw new ArgumentNullException(paramName: nameof(log));
			_httpClient = httpClient ?? throw new ArgumentNullException(paramName: nameof(httpClient));
			_configManager = configManager;
		}
		#endregion

		#region Methods

		#region Generic Request
		/// <summary>
		/// Sends content by POST as a UTF-8 string body and deserializes the response stream as XML
		/// into T. Any status other than 200, including other 2xx codes, raises
		/// HttpStatusException. SerializationException and HttpStatusException are logged and
		/// rethrown unchanged. Any other exception is replaced by a plain Exception that carries
		/// only the original message, so callers lose its type and stack.
		/// </summary>
		public async Task<T> PostCARequestAsync<T>(string url, string content)
		{
			try
			{
				_log.LogInformation(message: "PostCARequest<T>(string url, string content)");
				_log.LogDebug("url: {u}\r\ncontent: {c}", url, content);
				HttpRequestMessage message = new HttpRequestMessage(method: HttpMethod.Post, requestUri: url);

				StringContent httpContent = new StringContent(content: content, encoding: Encoding.UTF8);
				message.Content = httpContent;

				// This changes the default headers of the shared client, so every later request
				// sent through this HttpClient also asks for 100-continue.
				_httpClient.DefaultRequestHeaders.ExpectContinue = true;

				// ServicePointManager.SecurityProtocol is process-wide, so this assignment on
				// every call affects all connections in the process, not only this one.
				System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12; //must be set like this since, curl does not seem to work otherwise

				HttpResponseMessage response = await _httpClient.SendAsync(message);
				_log.LogDebug(message: "response in JSON: {r}", Helpers.ToJson(response));

				if (response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					_log.LogError(message: "CA returned status: {r}", response.StatusCode);
					throw new HttpStatusException(status: response.StatusCode, message: response.ReasonPhrase ?? "No reason was given.");
				}

				using Stream responseContent = await response.Content.ReadAsStreamAsync();
				var res = XMLUtil.DeserializeXml<T>(responseContent);

				_log.LogInformation(message: "PostCARequest<T>(string url, string content, int timeout = 40) - OK");
				return res;
			}
			catch (System.Runtime.Serialization.SerializationException)
			{
				_log.LogError(message: "An error occured when deserializing response from the server.");
				throw;
			}
			catch (HttpStatusException)
			{
				_log.LogError(message: "An error occured during communication with the server.");
				throw;
			}
			catch (Exception exc)
			{
				// HResult is logged in hexadecimal, e.g. -2146233088 prints as 80131500.
				_log.LogError(message: "Exception occurred while trying to communicate with CA: {msg} error code - 0x{code}", exc.Message, exc.HResult.ToString("X2"));
				throw new Exception(message: "Exception occurred while trying to communicate with CA: " + exc.Message);
			}
		}
		#endregion


		#region Renewal
		/// <summary>
		/// Submits a renewal request and returns the request ID from the answer. The URL comes from
		/// RenewalSettings.RenewalScript, taken from the block for the configured environment.
		/// publicCert selects the Sica entry and false selects Qica. An unrecognised environment
		/// falls back to the Prod block. If both an ID and an error message are present, the ID
		/// wins. An answer with neither raises a plain Exception.
		/// </summary>
		public async Task<string> PostRenewalRequestAsync(string content, bool publicCert = false)
		{
			_log.LogInformation(message: "PostRenewalRequestAsync(string content, bool publicCert = false, int timeout = 40)");
			_log.LogDebug("content: {c}\r\npublicCert: {p}", content, publicCert);
			try
			{
				_log.LogDebug(message: "Getting Renreq3 URL");
				var url = _configManager.Config.RenewalSettings.RenewalScript;
				var requestUrl = _configManager.Config.Environment switch
				{
					AppEnvironment.Prod => publicCert ? url.Prod.Sica : url.Prod.Qica,
					AppEnvironment.Test => publicCert ? url.Test.Sica : url.Test.Qica,
					AppEnvironment.Dev => publicCert ? url.Dev.Sica : url.Dev.Qica,
					_ => publicCert ? url.Prod.Sica : url.Prod.Qica
				};

				_log.LogDebug(message: "Renreq3 url: {}", requestUrl);

				RenewAnswer response = await PostCARequestAsync<RenewAnswer>(requestUrl, content);
				// Catches a null result from the deserializer before any nested field is read.
				if (response == null)
				{
					_log.LogError(message: "Server response could not be parsed.");
					throw new Exception(message: "Server response was empty.");
				}

				if (!string.IsNullOrEmpty(response?.Answer?.Body?.OK?.ReqID?.ID))
				{
					_log.LogDebug(message: "Request ID: {id}", response.Answer.Body.OK.ReqID.ID);
					_log.LogInformation(message: "PostRenewalRequestAsync(string url, string content, int timeout = 40) - OK");
					return response.Answer.Body.OK.ReqID.ID;
				}
				else if (!string.IsNullOrEmpty(response?.Answer?.Body?.Error?.Message))
				{
					_log.LogError(message: "Server returned error message: {msg}", response.Answer.Body.Error.Message);
					throw new CAAnswerException(status: response.Answer.Body.Status, message: response.Answer.Body.Error.Message);
				}

				_log.LogError(message: "Server response contained no readable data.");
				throw new Exception(message: "Server response contained no readable data.");
			}
			catch
			{
				throw;
			}
		}

		#endregion

		#region Email check
		/// <summary>
		/// Asks the otp4ev is_checked service whether email is verified for the given common name.
		/// Only EmailCheckStatus.Checked yields true; NotChecked and any other status yield false.
		/// An Error part raises CAAnswerException, and an answer with neither part raises
		/// Exception. Every failure is logged here and then rethrown.
		/// </summary>
		public async Task<bool> IsEmailVerifiedAsync(string email, string requestCommonName)
		{
			try
			{
				string request = Otp4evRequest("is_checked", new IsEmailCheckedRequestBody()
				{
					Email = email,
					Subject = new IsEmailCheckedSubject()
					{
						CommonName = requestCommonName
					}
				});

				// GetValueForEnvironment picks the URL configured for the current environment.
				var requestUrl = _configManager.Config.Otp4evSettings.UrlIsChecked.GetValueForEnvironment(_configManager.Config.Environment);
				var response = await PostCARequestAsync<DORTELORAnswer<EmailIsCheckedResp>>(requestUrl, request);

				if (response.Answer?.Body?.OK != null)
				{
					return response.Answer.Body.OK.Status switch
					{
						EmailCheckStatus.NotChecked => false,
						EmailCheckStatus.Checked => true,
						_ => false
					};
				}
				else if (response.Answer?.Body?.Error != null)
				{
					_log.LogError(message: "Server returned error message: {msg}", response.Answer.Body.Error.Message);
					throw new CAAnswerException(status: response.Answer.Body.Status, message: response.Answer.Body.Error.Message);
				}

				_log.LogError(message: "Server response contained no readable data.");
				throw new Exception(message: "Server response contained no readable data.");
			}
			catch (Exception exc)
			{
				_log.LogError(exception: exc, message: "Calling otp4env.ischecked FAILED!!!");
				throw;
			}
		}

		/// <summary>
		/// Asks the otp4ev create service to send a one-time code to the email address. Only the
		/// Error part is inspected. An answer without one completes silently, even one with no body
		/// at all, and nothing from the OK part is returned.
		/// </summary>
		public async Task CreateEmailVerifyRequestAsync(string email, string requestCommonName)
		{
			// Language falls back to AppLanguage.cs when none is configured, and the output type
			// requests delivery by email.
			string request = Otp4evRequest("create", new EmailCheckCreateReq()
			{
				Subject = new EmailCheckCreateSubject() { CommonName = requestCommonName },
				Language = _configManager.Config.Language ?? AppLanguage.cs,
				OtpOutput = OtpOutputType.Email,
				Email = email
			});

			var requestUrl = _configManager.Config.Otp4evSettings.UrlCreate.GetValueForEnvironment(_configManager.Config.Environment);
			var response = await PostCARequestAsync<DORTELORAnswer<EmailCheckCreateResp>>(requestUrl, request);
			if (response.Answer?.Body?.Error != null)
			{
				_log.LogError(message: "Server returned error message: {msg}", response.Answer.Body.Error.Message);
				throw new CAAnswerException(status: response.Answer.Body.Status, message: response.Answer.Body.Error.Message);
			}
		}

		/// <summary>
		/// The otp4ev request envelope around the body, serialized.
		/// </summary>
		private static string Otp4evRequest<T>(string subType, T body) => XMLUtil.SerializeXmlToString(new DORTELORRequest<T>()
		{
			Request = new Request<T>()
			{
				Header = new Header()
				{
					Type = new Type()
					{
						Text = "otp4ev",
						Version = "1"
					},
					SubType = subType
				},
				Product_name = "Certification Authority",
				Product_version = "9.23.0",
				Body = body
			}
		});
		#endregion

		#endregion

		#region IDispose
		private bool _disposedValue;

		/// <summary>
		/// _disposedValue makes repeated calls do nothing. The HttpClient is disposed only on the
		/// explicit Dispose path. Because that client is injected, any other holder of the same
		/// instance can no longer use it once this object is disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposedValue)
			{
				if (disposing)
				{
					_httpClient?.Dispose();
				}

				_disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
			GC.SuppressFinalize(obj: this);
		}
		#endregion
	}
}
