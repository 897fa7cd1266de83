/*
 * Builds combobox item lists from text resources and finds items in them by short or long name.
 * Each list property reparses its resource on every access, so two reads return separate lists
 * holding separate items, and the None properties likewise return a new item each time; a lookup
 * therefore finds an item only within the list instance passed to it.
 */
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Properties;

namespace QuariZo.Shared.Services.Other;

// https://en.wikibooks.org/wiki/ISO_3166-1_Decoding_Table

/// <summary>
/// Controls shortname/longname combobox indexes for Ca or McaRequst/Card models.
/// </summary>
public class CbItemSourceService
{
    /// <summary>
    /// cs-CZ/en-US
    /// </summary>
    public List<CbItemSource> Countries => ParseData(Resources.countries);

    public CbItemSource CountryNone => new CbItemSource("", "Neuvádět", "Neuvádzať", "Do not specify");

    public List<CbItemSource> DocumentTypes => ParseData(Resources.DocumentTypes);

    public CbItemSource DocumentNone => new CbItemSource("", "Žádný", "Žiadny", "None");

    public List<CbItemSource> OrgIdTypes => ParseData(Resources.OrgIdTypes);

    public CbItemSource OrgIdNone => new CbItemSource("", "Bez identifikačního čísla", "Bez identifikačného čísla", "No identification number");

    /// <summary>
    /// cs-CZ/en-US
    /// </summary>
    public List<CbItemSource> BusinnessCategories => ParseData(Resources.BusinessCategories);

    public CbItemSource GetItemByShortName(List<CbItemSource> coll, string shortName)
    {
        if (coll == null)
        {
            return null;
        }

        // Exact, case-sensitive match; the first hit wins and null comes back when nothing
        // matches.
        return coll.FirstOrDefault(x => x.ShortName == shortName);
    }

    public CbItemSource GetItemByLongName(List<CbItemSource> coll, string longName)
    {
        if (coll == null)
        {
            return null;
        }

        // A null LongName yields null here, which matches only when longName is itself null.
        return coll.FirstOrDefault(x => x.LongName?.Value == longName);
    }

    /// <summary>
    /// string format (group1, group2),(group1, group2)
    /// </summary>
    private List<CbItemSource> ParseData(string data)
    {
        var result = new List<CbItemSource>();

        if (string.IsNullOrWhiteSpace(data))
        {
            return result;
        }

        // Rows are split only on Environment.NewLine, so a resource using other line endings is
        // read as one row.
        var row = data.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        if (row != null && row.Length == 0)
        {
            return result;
        }

        foreach (var item in row)
        {
            // A row of two fields uses the two-argument constructor and a row of four or more the
            // four-argument one, with fields past the fourth dropped; rows of one or three fields,
            // blank lines included, are skipped, and no field can contain a comma.
            var rowGroup = item.Split(',');
            if (rowGroup != null && rowGroup.Length == 2)
            {
                result.Add(new CbItemSource(rowGroup[0], rowGroup[1]));
            }
            else if (rowGroup != null && rowGroup.Length >= 4)
            {
                result.Add(new CbItemSource(rowGroup[0], rowGroup[1], rowGroup[2], rowGroup[3]));
            }
        }

        return result;
    }
}
