/*
 * Validates title text against two newline-separated resource lists, each loaded on the first
 * lookup that needs it and then kept in a static field for every later call.
 */
using QuariZo.Shared.Properties;

namespace QuariZo.Shared.Utils;

public static class TitlesUtils
{
    private static List<string>? _titlesBefore;
    private static List<string>? _titlesAfter;
    
    public static bool CheckTitleBefore(string title)
    {
        // prazdne je ok, tecka taky ok
        if (string.IsNullOrWhiteSpace(title))
        {
            return true;
        }

        if (title.EndsWith("."))
        {
            return true;
        }

        if (_titlesBefore == null)
        {
            _titlesBefore = InitTitles(Resources.TitlesBefore);
        }

        // Whole-string, case-sensitive comparison; entries keep any spaces that surround them in
        // the resource.
        return _titlesBefore.Any(x => x == title);
    }

    public static bool CheckTitleAfter(string title)
    {
        // prazdne je ok, tecka taky ok
        if (string.IsNullOrWhiteSpace(title))
        {
            return true;
        }

        if (title.EndsWith("."))
        {
            return true;
        }

        if (_titlesAfter == null)
        {
            _titlesAfter = InitTitles(Resources.TitlesAfter);
        }

        return _titlesAfter.Any(x => x == title);
    }

    private static List<string> InitTitles(string titles)
    {
        // Splits on Environment.NewLine only and drops empty lines, so a resource with other line
        // endings becomes a single entry.
        return new List<string>(titles.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
    }
}
