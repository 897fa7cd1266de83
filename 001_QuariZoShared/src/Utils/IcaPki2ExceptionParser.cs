/*
 * Turns an error message from the ICA PKI layer into localized, multi-line text.
 * ParseIcaPkiExceptionMessage extracts key/value pairs from the parenthesized part of the message.
 * GetSystemErrMessageFromIcaPkiEx builds the output from those pairs: an operation heading, the
 * error code, and then either a system error code with its text or the error message and
 * description. TryFindErrMessage supplies localized texts for a few known codes, and other codes
 * fall back to the operating system's message. Any failure returns the raw message unchanged.
 */
using QuariZo.Shared.Services.Localization;
using Microsoft.Extensions.Logging;
using System.ComponentModel;
using System.Text;

namespace QuariZo.Shared.Utils {
    public static class IcaPki2ExceptionParser {
        public const string KEY_ERRCODE = "ErrorNumber";
        public const string KEY_ERRMESSAGE = "ErrorMessage";
        public const string KEY_ERRDETAILS = "ErrorDescription";

        private const string OPERATION_CREATE_KEY = "JsonApi::CreateKey";
        private const string OPERATION_CREATE_REQUEST = "JsonApi::CreateRequest";
        private const string OPERATION_CREATE_SIGN = "JsonApi::CreateSign";

        /// <summary>
        /// Returns errMsg as-is when no pairs can be parsed, so callers always get some text. At
        /// most one operation heading is written, checked in the order key, request, sign.
        /// </summary>
        public static string GetSystemErrMessageFromIcaPkiEx(ILogger log, ILocProv locProv, string errMsg) {
            try {
                var parsedErrItems = ParseIcaPkiExceptionMessage(errMsg);
                if (parsedErrItems == null || parsedErrItems.Count <= 0) {
                    return errMsg;
                }

                var sb = new StringBuilder();

                if (errMsg.Contains(OPERATION_CREATE_KEY)) {
                    sb.AppendLine(locProv.GetVal("IcaPki2ExceptionParser_CreateKeyErr"));
                }
                else if (errMsg.Contains(OPERATION_CREATE_REQUEST)) {
                    sb.AppendLine(locProv.GetVal("IcaPki2ExceptionParser_CreateReqErr"));
                }
                else if (errMsg.Contains(OPERATION_CREATE_SIGN)) {
                    sb.AppendLine(locProv.GetVal("IcaPki2ExceptionParser_CreateSignErr"));
                }

                var errCode = parsedErrItems.FirstOrDefault(x => x.Item1 == KEY_ERRCODE)?.Item2;
                if (!string.IsNullOrWhiteSpace(errCode)) {
                    sb.AppendLine($"{locProv.GetVal("IcaPki2ExceptionParser_ErrorCode")} - {errCode}");
                }

                // The match here is on the key, not the value, because the system error code sits
                // inside the key text. Example: the key "System error (0x80090010)" yields hres
                // "0x80090010", then "80090010", which maps to the localized access-denied text.
                var err = parsedErrItems.FirstOrDefault(x => x.Item1.Contains("System error"))?.Item1;
                if (!string.IsNullOrWhiteSpace(err) && err.Contains('(') && err.Contains(')')) {
                    var hres = err[(err.IndexOf('(') + 1)..err.LastIndexOf(')')];
                    sb.AppendLine($"{locProv.GetVal("IcaPki2ExceptionParser_SysteErrCpde")} - {hres}");

                    hres = hres.Replace("0x", "");
                    var knownErrMessage = TryFindErrMessage(hres, locProv);
                    if (!string.IsNullOrWhiteSpace(knownErrMessage)) {
                        sb.AppendLine($"{locProv.GetVal("IcaPki2ExceptionParser_ErrMsg")} - {knownErrMessage}");
                    }
                    else {
                        // Unknown codes are parsed as base 16. Convert.ToInt32 with base 16
                        // accepts up to eight hex digits and maps values above 0x7FFFFFFF to
                        // negative ints, which Win32Exception accepts; its Message comes from the
                        // system. Longer or non-hex text throws into the catch.
                        var win32Ex = new Win32Exception(Convert.ToInt32(hres, 16));
                        sb.AppendLine($"{locProv.GetVal("IcaPki2ExceptionParser_ErrMsg")} - {win32Ex.Message}");
                    }
                }
                else {
                    var errMessage = parsedErrItems.FirstOrDefault(x => x.Item1 == KEY_ERRMESSAGE)?.Item2;
                    if (!string.IsNullOrWhiteSpace(errMessage)) {
                        sb.AppendLine($"{locProv.GetVal("IcaPki2ExceptionParser_ErrMsg")} - {errMessage}");
                    }

                    var errDetails = parsedErrItems.FirstOrDefault(x => x.Item1 == KEY_ERRDETAILS)?.Item2;
                    if (!string.IsNullOrWhiteSpace(errDetails)) {
                        sb.AppendLine($"{locProv.GetVal("IcaPki2ExceptionParser_ErrDetails")} - {errDetails}");
                    }
                }

                return sb.ToString();
            }
            catch (Exception ex) {
                log.LogError("GetSystemErrMessageFromIcaPkiEx() FAILED!!!", ex);
                return errMsg;
            }
        }

        /// <summary>
        /// Keys are exact, lowercase and without the 0x prefix, so an uppercase code such as
        /// "8009000E" does not match and falls through to the system message.
        /// </summary>
        private static string? TryFindErrMessage(string hres, ILocProv locProv) {
            return hres switch {
                "8010006e" => locProv.GetVal("IcaPki2ExceptionParser_SysErrUsetCanncelled"),
                "80090010" => locProv.GetVal("IcaPki2ExceptionParser_SysErrAccessDenied"),
                "8009000e" => locProv.GetVal("IcaPki2ExceptionParser_SysErrNotEnoughMemory"),
                _ => null
            };
        }

        /// <summary>
        /// Takes the text between the first '(' and the last ')', splits it on ", " and splits each
        /// item on ": ". Items with at least two parts are kept, and any parts after the second are
        /// ignored. A value that itself contains ", " is cut there. Example: "Failed (ErrorNumber:
        /// 5, ErrorMessage: Bad key)" gives [(ErrorNumber, 5), (ErrorMessage, Bad key)].
        /// </summary>
        public static List<Tuple<string, string>> ParseIcaPkiExceptionMessage(string errMsg) {
            if (string.IsNullOrWhiteSpace(errMsg)) {
                return new List<Tuple<string, string>>();
            }

            var startIndex = errMsg.IndexOf('(');
            if (startIndex == -1) {
                return new List<Tuple<string, string>>();
            }

            var endIndex = errMsg.LastIndexOf(')');
            if (endIndex == -1) {
                return new List<Tuple<string, string>>();
            }

            var errItems = errMsg[(startIndex + 1)..endIndex].Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (errItems == null) {
                return new List<Tuple<string, string>>();
            }

            var result = new List<Tuple<string, string>>();
            foreach (var item in errItems) {
                var pair = item?.Split(new string[] { ": " }, StringSplitOptions.RemoveEmptyEntries);
                if (pair != null && pair.Length >= 2) {
                    result.Add(new Tuple<string, string>(pair[0], pair[1]));
                }
            }

            return result;
        }
    }
}
