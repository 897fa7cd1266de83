/*
 * Checks a 9- or 10-digit personal ID number and returns a localized error message, or an empty
 * string when it passes. The checks run in order (presence, digits only, length, year, month, day,
 * calendar date, divisibility by 11), and the first failure decides the message; any exception
 * also yields an empty string.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using QuariZo.Shared.Services.Localization;

namespace QuariZo.Shared.Utils;

public static class ValidationHelper
{
    public static string ValidatePersonalIdNumber(string personalIdNum, ILocProv locProv)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(personalIdNum))
            {
                return locProv.GetVal("ValidationHelper_BirthNumberIsRequired");
            }

            if (!Regex.IsMatch(personalIdNum, RegexHelper.GetRegexRequiredOnlyDigits()))
            {
                return locProv.GetVal("ValidationHelper_BirthNumberOnlyDigits");
            }

            if (personalIdNum.Length != 10 && personalIdNum.Length != 9)
            {
                return locProv.GetVal("ValidationHelper_BirthNumberMaxLength");
            }

            // The first two digits give the year: for 9 digits, values above 53 map to the 1800s
            // and the rest to the 1900s; for 10 digits, above 53 to the 1900s and the rest to the
            // 2000s, so 54 gives 1854 or 1954 and 53 gives 1953 or 2053.
            int year = int.Parse(personalIdNum[..2]);

            if (personalIdNum.Length == 9)
            {
                if (personalIdNum.EndsWith("000"))
                {
                    return locProv.GetVal("ValidationHelper_PersonalIdEndIsFOrbidden");
                }

                year += year > 53 ? 1800 : 1900;
            }
            else
            {
                year += year > 53 ? 1900 : 2000;
            }

            if (year > DateTime.Now.Year)
            {
                return locProv.GetVal("ValidationHelper_BirthNumberBadYear");
            }

            // Month offsets of 50 and 20 are removed, e.g. 52 and 22 both become 2; 00 passes here
            // and fails at the date check.
            int month = int.Parse(personalIdNum.Substring(2, 2));

            if (month > 50)
            {
                month -= 50;
            }
            else if (month > 20)
            {
                month -= 20;
            }

            if (month > 12)
            {
                return locProv.GetVal("ValidationHelper_BirthNumberInvalidMonth");
            }

            int day = int.Parse(personalIdNum.Substring(4, 2));

            // pokud je den vetsi jak 40
            // odecte se od nej 40
            // viz https://cs.wikipedia.org/wiki/Rodn%C3%A9_%C4%8D%C3%ADslo
            if (day > 40)
            {
                // Days above 40 lose 40, so 55 becomes 15; day 00 passes here and fails at the
                // date check.
                day -= 40;
            }

            if (day > 31)
            {
                return locProv.GetVal("ValidationHelper_BirthNumberInvalidDay");
            }

            // ujisti se, ze den a rok davaji dohromady rozumne datum
            // tzn. is valid date & format
            CultureInfo culture = CultureInfo.GetCultureInfo("cs-CZ");
            DateTime resDt;

            // Parses d.m.yyyy with Czech culture, which rejects impossible dates such as 31.4 or
            // 29.2 outside leap years.
            if (!DateTime.TryParse($"{day}.{month}.{year}", culture, DateTimeStyles.None, out resDt))
            {
                return locProv.GetVal("ValidationHelper_InvalidDate");
            }

            // Only 10-digit numbers must be divisible by 11, and ulong holds any 10-digit value.
            ulong num = ulong.Parse(personalIdNum);

            // musi se zkontrolovat pro 10 mistne rodne cislo, zda je delitelne 11
            if (personalIdNum.Length == 10 && num % 11 != 0)
            {
                return locProv.GetVal("ValidationHelper_BirthNumberNotDivisible");
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            return string.Empty;
        }
    }
}
