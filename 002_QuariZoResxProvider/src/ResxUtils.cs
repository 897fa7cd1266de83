/*
 * Looks up one resource key in the Resources class for Czech, Slovak and English and returns the
 * texts found, keyed by a short language code. Each lookup asks a ResourceManager for that key in
 * one culture.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using QuariZo.ResxProvider.Strings;

namespace QuariZo.ResxProvider;

public static class ResxUtils
{
    private const string CzResxFileName = "Resources.resx";
    private const string EnResxFileName = "Resources.en.resx";
    private const string SkResxFileName = "Resources.sk.resx";

    /// <summary>
    /// Blank or missing values are left out, so the dictionary can hold zero to three entries.
    /// </summary>
    public static Dictionary<string, string> GetLocalizedResource(string resourceKey)
    {
        var localizedResource = new Dictionary<string, string>();
        var cz = GetValueFromResx(resourceKey, new System.Globalization.CultureInfo("cs"));
        if (!String.IsNullOrWhiteSpace(cz))
        {
            // The entry key is "cz", although the culture asked for is "cs".
            localizedResource.Add("cz", cz);
        }
        var sk = GetValueFromResx(resourceKey, new System.Globalization.CultureInfo("sk"));
        if (!String.IsNullOrWhiteSpace(sk))
        {
            localizedResource.Add("sk", sk);
        }
        var en = GetValueFromResx(resourceKey, new System.Globalization.CultureInfo("en"));
        if (!String.IsNullOrWhiteSpace(en))
        {
            localizedResource.Add("en", en);
        }
        return localizedResource;
    }

    private static string GetValueFromResx(string resourceKey, System.Globalization.CultureInfo cultureInfo)
    {
        var rm = new ResourceManager(typeof(Resources));
        // A culture with no entry of its own falls back to the neutral resources, so a language
        // can repeat the default text.
        return rm.GetString(resourceKey, cultureInfo);
    }
}
