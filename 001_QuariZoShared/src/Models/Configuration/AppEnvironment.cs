/*
 * Three deployment environments, numbered in declaration order: Dev = 0, Test = 1, Prod = 2.
 */
namespace QuariZo.Shared.Models.Configuration
{
    public enum AppEnvironment
    {
        Dev,
        Test,
        Prod
    }
}
