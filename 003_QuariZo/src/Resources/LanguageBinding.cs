using WPFLocalizeExtension.Extensions;

namespace QuariZo.Resources
{
    /// <summary>
    /// {resources:LanguageBinding Key}: the text of Key in QuariZo.ResxProvider's Resources, kept up to date when
    /// the UI language changes (a LocExtension with the provider assembly and dictionary filled in).
    /// </summary>
    public class LanguageBinding : LocExtension
    {
        public LanguageBinding() { }

        public LanguageBinding(string key) : base("QuariZo.ResxProvider:Resources:" + key) { }
    }
}
