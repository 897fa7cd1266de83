using QuariZo.Shared.Properties;

namespace QuariZo.Shared.Utils {
    /// <summary>
    /// Each title list is read from resources on first use and then kept for the life of the
    /// process.
    /// </summary>
    public static class TitlesUtils {
        private static List<string>? _titlesBefore;
        private static List<string>? _titlesAfter;

        public static bool CheckTitleBefore(string title) {
            if(string.IsNullOrWhiteSpace(title)) {
                return true; //empty value == not filled => is ok
            }

            // Any title ending in '.' is accepted without a list lookup. Only titles without a dot
            // are checked against the list.
            if(title.EndsWith(".")) {
                return true; //all values ends with '.' is ok (I hope that nobody will use CommonNameBefore without it ;-))
            }
           
            _titlesBefore ??= InitTitles(Resources.TitlesBefore);

            // The lookup is exact and case-sensitive.
            return _titlesBefore.Any(x => x == title);
        }

        public static bool CheckTitleAfter(string title) {
            if(string.IsNullOrWhiteSpace(title)) {
                return true; //empty value == not filled => is ok
            }

            if(title.EndsWith(".")) {
                return true; //all values ends with '.' is ok (I hope that nobody will use CommonNameBefore without it ;-))
            }

            _titlesAfter ??= InitTitles(Resources.TitlesAfter);

            return _titlesAfter.Any(x => x == title);
        }

        /// <summary>
        /// Entries are separated by CR-LF or LF. Blank lines are dropped.
        /// </summary>
        private static List<string> InitTitles(string titles) {
            return new List<string>(titles.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
