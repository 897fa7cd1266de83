/*
 * Validates a 9- or 10-digit personal identification number. It returns localized text for the
 * first check that fails, or an empty string when all pass. Checks run in this order: presence,
 * digits only, length, year, month, day, calendar date, and, for 10 digits, divisibility by 11.
 */
using QuariZo.Shared.Services.Localization;
using System.Globalization;
using System.Text.RegularExpressions;

namespace QuariZo.Shared.Utils {
    public static class ValidationHelper {
        /// <returns>string.Empty (when valid) or Error message (when invalid; this messages already contains error detail from AreaException!) </returns>
        public static string ValidatePersonalIdNumber(string personalIdNum, ILocProv locProv) {
            try {
                if(string.IsNullOrWhiteSpace(personalIdNum)) {
                    return locProv.GetVal("ValidationHelper_BirthNumberIsRequired");
                }

                if(!Regex.IsMatch(personalIdNum, RegexHelper.GetRegexRequiredOnlyDigits())) {
                    return locProv.GetVal("ValidationHelper_BirthNumberOnlyDigits");
                }

                // Any length other than 9 or 10 fails here.
                if(personalIdNum.Length != 10) {
                    if(personalIdNum.Length != 9) { //OLD PIN
                        return locProv.GetVal("ValidationHelper_BirthNumberMaxLength");
                    }
                }

                // The first two digits give the year within a century chosen by length. Nine
                // digits map 54-99 to 1854-1899 and 00-53 to 1900-1953. Ten digits map 54-99 to
                // 1954-1999 and 00-53 to 2000-2053, and a year after the current one is rejected.
                int year = int.Parse(personalIdNum.Substring(0, 2));
                if(personalIdNum.Length == 9) {   // old PIN
                    if(personalIdNum.EndsWith("000")) {
                        return locProv.GetVal("ValidationHelper_PersonalIdEndIsFOrbidden");
                    }
                    year += year > 53 ? 1800 : 1900;
                }
                else {
                    year += year > 53 ? 1900 : 2000;
                }
                if(year > DateTime.Now.Year) {
                    return locProv.GetVal("ValidationHelper_BirthNumberBadYear");
                }

                // Offsets of 50 or 20 are removed, so 52 becomes 2 and 23 becomes 3. Values 13-20
                // and 33-50 still exceed 12 afterwards and fail.
                int month = int.Parse(personalIdNum.Substring(2, 2));
                if(month > 50) {
                    month -= 50;
                }
                else if(month > 20)
                {
                    month -= 20;
                }
                if(month > 12) {
                    return locProv.GetVal("ValidationHelper_BirthNumberInvalidMonth");
                }

                // Day values above 40 lose 40, so 45 becomes 5.
                int day = int.Parse(personalIdNum.Substring(4, 2));
                if(day > 40) {
                    day -= 40; //pocitano rodne cislo
                }
                if(day > 31) {
                    return locProv.GetVal("ValidationHelper_BirthNumberInvalidDay");
                }

                // Parsing 'day.month.year' with the Czech culture rejects dates that do not exist,
                // such as 30.2.1985 or a zero month or day.
                if(!DateTime.TryParse($"{day}.{month}.{year}", CultureInfo.GetCultureInfo("cs-CZ"), DateTimeStyles.None, out _)) {
                    return locProv.GetVal("ValidationHelper_InvalidDate");
                }

                // For example, '8552151234' gives 1985, month 2 and day 15 and passes the date
                // check. It is then accepted only if 8552151234 is divisible by 11. Nine-digit
                // numbers skip this test.
                ulong pi = ulong.Parse(personalIdNum);
                if(personalIdNum.Length == 10) {
                    if((pi % 11) != 0) {
                        return locProv.GetVal("ValidationHelper_BirthNumberNotDivisible");
                    }
                }

                return string.Empty;
            }
            catch(Exception ex) {
                return string.Empty;
            }
        }
    }
}
