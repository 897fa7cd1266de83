/*
 * Supplies item lists parsed from embedded text resources and looks items up within them. Each
 * list property reparses its resource on every read, so every access returns a new list and edits
 * to it are not kept. The ...None properties return a blank entry with an empty first value and
 * three fixed labels, also created anew on each read.
 */
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Properties;

namespace QuariZo.Shared.Services.Other {
    public class CbItemSourceService {
        #region Ctors

        public CbItemSourceService() {
        }

        #endregion Ctors

        #region Sources

        public List<CbItemSource> Countries {
            get => ParseData(Resources.countries);
        }

        public CbItemSource CountryNone => new("", "Neuvádět", "Neuvádzať", "Do not specify");

        public List<CbItemSource> DocumentTypes {
            get => ParseData(Resources.DocumentTypes);
        }

        public CbItemSource DocumentNone => new("", "Žádný", "Žiadny", "None");

        public List<CbItemSource> OrgIdTypes {
            get => ParseData(Resources.OrgIdTypes);
        }

        public CbItemSource OrgIdNone => new("", "Bez identifikačního čísla", "Bez identifikačného čísla", "No identification number");

        public List<CbItemSource> BusinnessCategories {
            get => ParseData(Resources.BusinessCategories);
        }

        #endregion Sources

        #region Functions

        /// <summary>
        /// Returns the first item whose ShortName equals shortName by exact, case-sensitive
        /// comparison. A null list or no match gives null.
        /// </summary>
        public CbItemSource? GetItemByShortName(List<CbItemSource> coll, string shortName) {
            if(coll == null) {
                return null;
            }

            return coll.FirstOrDefault(x => x.ShortName == shortName);
        }

        /// <summary>
        /// Uses the same rule as GetItemByShortName but compares LongName.Value. An item with a
        /// null LongName matches only when longName is also null.
        /// </summary>
        public CbItemSource? GetItemByLongName(List<CbItemSource> coll, string longName) {
            if(coll == null) {
                return null;
            }

            return coll.FirstOrDefault(x => x.LongName?.Value == longName);
        }

        #endregion Functions

        #region Private

        /// <summary>
        /// Rows are split on CR-LF or LF and fields on ','. A row with 2 fields uses the
        /// two-value constructor. A row with 4 or more uses only the first four. Rows with 1 or 3
        /// fields, including blank lines, are skipped. A comma inside a value shifts the fields.
        /// </summary>
        private List<CbItemSource> ParseData(string data) {
            var ret = new List<CbItemSource>();

            if(string.IsNullOrWhiteSpace(data)) {
                return ret;
            }

            // StringSplitOptions.None keeps blank rows. Each blank row has one field and so falls
            // through both branches below.
            var rows = data.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            if(rows == null || rows.Length == 0) {
                return ret;
            }

            foreach(var row in rows) {
                var vals = row.Split(',');

                if(vals != null && vals.Length == 2) {
                    ret.Add(new CbItemSource(vals[0], vals[1]));
                }
                else if(vals != null && vals.Length >= 4) {
                    ret.Add(new CbItemSource(vals[0], vals[1], vals[2], vals[3]));
                }
            }

            return ret;
        }

        #endregion Private
    }
}
