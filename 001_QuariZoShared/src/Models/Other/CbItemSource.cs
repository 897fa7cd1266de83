/*
 * Item pairing a short name with a localized long name, shown through ToString.
 */
using QuariZo.Shared.Models.Language;

namespace QuariZo.Shared.Models.Other
{
    public class CbItemSource
    {
        public CbItemSource() { }

        /// <summary>
        /// The long name fills the Czech and English texts and the short name the Slovak one, e.g.
        /// ("A", "Alpha") gives cz "Alpha", sk "A", en "Alpha".
        /// </summary>
        public CbItemSource(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = new XmlLocalizedString(longName, shortName, longName);
        }

        public CbItemSource(string shortName, string czVal, 
            string skVal, string enVal)
        {
            ShortName = shortName;
            LongName = new XmlLocalizedString(czVal, skVal, enVal);
        }

        /// <summary>
        /// Null until UpdateValue has been called on LongName, or when LongName is null.
        /// </summary>
        public override string ToString()
        {
            return LongName?.Value;
        }

        public string ShortName { get; set; }

        public XmlLocalizedString LongName { get; set; }
    }
}
