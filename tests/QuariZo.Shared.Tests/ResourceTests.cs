/*
 * Checks resource lookup across languages, the country list used for drop-downs, and the check of
 * titles written after a name.
 */
using QuariZo.ResxProvider;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Utils;

namespace QuariZo.Shared.Tests;

// The string lookup behind XmlLocalizedString.ResourceKey (J22) and 001's own lists.
public class ResourceTests
{
    [Fact]
    public void GetLocalizedResource_GivesEachLanguagesText_NoneForUnknownKey()
    {
        Assert.Equal(new Dictionary<string, string> { ["cz"] = "Jméno", ["sk"] = "Meno", ["en"] = "First name" },
            ResxUtils.GetLocalizedResource("ApplicantInfo_FirstName_Header"));
        // An unknown key yields an empty dictionary, not null or an exception.
        Assert.Empty(ResxUtils.GetLocalizedResource("NoSuchKey"));
    }

    [Fact]
    public void Countries_ParsedIntoDropDownItems()
    {
        var countries = new CbItemSourceService().Countries;
        var cz = countries[0];
        // After UpdateValue(en), ToString is expected to give the English name.
        cz.LongName.UpdateValue(AppLanguage.en);

        Assert.Equal(249, countries.Count);
        Assert.Equal(("CZ", "Czechia"), (cz.ShortName, cz.ToString()));
        // No English country name may contain a carriage return.
        Assert.All(countries, c => Assert.DoesNotContain('\r', c.LongName.En));
    }

    [Theory]
    [InlineData("MBA", true)]
    [InlineData("LLM", true)]
    [InlineData("MBAx", false)]
    public void TitleAfter_CheckedAgainstTheList(string title, bool allowed)
    {
        Assert.Equal(allowed, TitlesUtils.CheckTitleAfter(title));
    }
}
