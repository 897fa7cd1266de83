/*
 * Exception types that carry the code, message and extra info of an error response from the BICA
 * or storage REST service alongside the usual exception data, and ToString puts those three fields
 * ahead of the base text. A null ErrorResp leaves the three fields null, while the constructors
 * that take only a string fill in the placeholders "Unspecified" and "None".
 */
using QuariZo.Shared.Services.BicaRestConnection.Error;
using System;

namespace QuariZo.Shared.Exceptions {
	public class BicaRestException : Exception {

		public BicaRestException(ErrorResp error, string message) : base(message) {
			BicaErrorCode = error?.Code;
			BicaErrorMessage = error?.Message;
			BicaAdditionalErrorInfo = error?.AdditionalInfo;
		}

		/// <summary>
		/// With a null error, the base message falls back to "BICA REST error" and all three fields
		/// stay null.
		/// </summary>
		public BicaRestException(ErrorResp error) : this(error, error?.Message ?? "BICA REST error") {
		}

		public BicaRestException(string message) : base(message) {
			BicaErrorCode = "Unspecified";
			BicaErrorMessage = message;
			BicaAdditionalErrorInfo = "None";
		}

		public string BicaErrorCode { get; init; }
		public string BicaErrorMessage { get; init; }
		public string BicaAdditionalErrorInfo { get; init; }

		public override string ToString()
			=> $"BicaRestException: Code={BicaErrorCode}, Message={BicaErrorMessage}, AdditionalInfo={BicaAdditionalErrorInfo}, {base.ToString()}";
	}

	public class StorageRestException : Exception {

		public StorageRestException(ErrorResp error, string message) : base(message) {
			StorageErrorCode = error?.Code;
			StorageErrorMessage = error?.Message;
			StorageAdditionalErrorInfo = error?.AdditionalInfo;
		}

		/// <summary>
		/// Same placeholders as the BICA variant: the code becomes "Unspecified", the extra info
		/// "None", and the message is copied.
		/// </summary>
		public StorageRestException(string message) : base(message) {
			StorageErrorCode = "Unspecified";
			StorageErrorMessage = message;
			StorageAdditionalErrorInfo = "None";
		}

		public string StorageErrorCode { get; init; }
		public string StorageErrorMessage { get; init; }
		public string StorageAdditionalErrorInfo { get; init; }

		public override string ToString()
			=> $"StorageRestException: Code={StorageErrorCode}, Message={StorageErrorMessage}, AdditionalInfo={StorageAdditionalErrorInfo},{Environment.NewLine} {base.ToString()}";
	}
}
