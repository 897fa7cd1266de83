/*
 * Looks up localized strings by key and raises LangChanged when the application language changes.
 */
using QuariZo.Shared.Models.Configuration;
namespace QuariZo.Shared.Services.Localization
{
    public interface ILocProv
    {
        event LanguageChanged LangChanged;
        void OnLanguageChanged(AppLanguage newLang);
        void ClearLangChangedEvent();
        string GetVal(string key);
    }
}
