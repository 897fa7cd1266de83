/*
 * String error codes 1001 to 1003 for an uninitialised client, an unknown certificate and a
 * missing agreement.
 */
namespace QuariZo.Shared.Services.BicaRestConnection.Error {
	public static class ErrorRespCustomCodes {
		public const string CODE_NOT_INITIALIZED = "1001";

		public const string CERT_NOT_FOUND = "1002";

		public const string AGREEMENT_NOT_RETURNED_FOR_CERT = "1003";
	}
}
