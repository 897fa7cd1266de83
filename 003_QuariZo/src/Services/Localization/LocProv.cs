/*
 * Looks up localized strings by building a provider-qualified resource key, and passes language
 * changes to subscribers through the LangChanged event. OnLanguageChanged raises the event with
 * the new language. ClearLangChangedEvent detaches every current handler at once, so subscribers
 * can be dropped without each one unsubscribing.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Localization;
using Microsoft.Extensions.Logging;
using WPFLocalizeExtension.Extensions;

namespace QuariZo.Services.Localization
{
    public class LocProv(ILogger<LocProv> log) : ILocProv
    {
        private const string ResxProvAssemblyName = "QuariZo.ResxProvider";
        private const string ResxName = "Resources";

        private readonly ILogger<LocProv> _log = log;

        public event LanguageChanged? LangChanged;

        public void ClearLangChangedEvent()
        {
            try 
            {
                // With no subscribers there is nothing to detach, and calling GetInvocationList on
                // a null delegate would throw.
                if (LangChanged == null)
                    return;

                // The handler list is taken as a snapshot first, so removing handlers inside the
                // loop does not change the array being iterated.
                var eventHandlers = LangChanged.GetInvocationList();
                _log.LogInformation("ClearLangChangedEvent()...");

                foreach (var handler in eventHandlers)
                { LangChanged -= handler as LanguageChanged; }

                _log.LogInformation("Event handler successfully cleared");
            }
            catch (Exception e)
            {
                _log.LogError(e, "ClearLangChangedEvent() FAILED!!!");
            }
        }
        public string GetVal(string key)
        {
            // Builds a key such as "QuariZo.ResxProvider:Resources:SELECT"; the result is
            // declared non-null even though the lookup may not find the key.
            return LocExtension.GetLocalizedValue<string>($"{ResxProvAssemblyName}:{ResxName}:{key}")!;
        }

        public void OnLanguageChanged(AppLanguage newLang)
        {
            LangChanged?.Invoke(newLang);
        }
    }
}
