/*
 * Two request groups; Personal = 0 is the default of an unset value.
 */
namespace QuariZo.Shared.Models.Configuration
{
    public enum RequestGroups
    {
        Personal,
        Server
    }
}
