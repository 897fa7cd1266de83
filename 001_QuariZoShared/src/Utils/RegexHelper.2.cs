/*
 * Builds anchored regex patterns for one class of characters; with maxLength 5 the digit pattern
 * is "^[0-9]{1,5}$", without it the quantifier is "+", so each pattern requires at least one
 * character.
 */
namespace QuariZo.Shared.Utils;

public static class RegexHelper
{
    /// <summary>
    /// Use when you want to allow letters and digits.
    /// </summary>
    public static string GetRegexRequiredllCharsAllowed(int? maxLength = null)
    {
        // á-ž is a range covering every code point between those two letters.
        return "^[a-zA-Z0-9á-ž]" + (maxLength == null ? "+" : "{1," + maxLength + "}") + "$";
    }

    public static string GetRegexRequiredOnlyChars(int? maxLength = null)
    {
        return "^[a-zA-Zá-ž]" + (maxLength == null ? "+" : "{1," + maxLength + "}") + "$";
    }

    public static string GetRegexRequiredOnlyDigits(int? maxLength = null)
    {
        return "^[0-9]" + (maxLength == null ? "+" : "{1," + maxLength + "}") + "$";
    }
}
