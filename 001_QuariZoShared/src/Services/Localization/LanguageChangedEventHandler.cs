/*
 * Delegate for language-change events; it receives the newly chosen AppLanguage.
 */
using QuariZo.Shared.Models.Configuration;

namespace QuariZo.Shared.Services.Localization
{
    public delegate void LanguageChanged(AppLanguage newLang);
}
