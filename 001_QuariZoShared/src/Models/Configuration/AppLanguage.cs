/*
 * Lowercase two-letter language codes cs, en and sk, numbered 0 to 2.
 */
namespace QuariZo.Shared.Models.Configuration
{
    public enum AppLanguage
    {
        cs,
        en,
        sk
    }
}
