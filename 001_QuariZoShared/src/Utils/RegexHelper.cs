/*
 * Builds anchored regex patterns that require one or more characters from a fixed class, with an
 * optional upper length.
 */
namespace QuariZo.Shared.Utils {
    public static class RegexHelper {
        public static string GetRegexRequiredllCharsAllowed(int? maxLength = null) {
            // A null maxLength gives '+' and otherwise '{1,n}', so GetRegexRequiredOnlyDigits(3)
            // yields '^[0-9]{1,3}$'.
            var mL = maxLength == null ? "+" : $"{{1,{maxLength}}}";
            return @"^[a-zA-Z0-9á-ž]" + mL + "$";
        }

        public static string GetRegexRequiredOnlyChars(int? maxLength = null) {
            var mL = maxLength == null ? "+" : $"{{1,{maxLength}}}";
            return @"^[a-zA-Zá-ž]" + mL + "$";
        }

        public static string GetRegexRequiredOnlyDigits(int? maxLength = null) {
            var mL = maxLength == null ? "+" : $"{{1,{maxLength}}}";
            return @"^[0-9]" + mL + "$";
        }
    }
}
