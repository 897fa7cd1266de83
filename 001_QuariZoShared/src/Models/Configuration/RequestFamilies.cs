/*
 * Two request families; Commercial = 0 is the default value.
 */
namespace QuariZo.Shared.Models.Configuration
{
    public enum RequestFamilies
    {
        Commercial,
        Qualified
    }
}
