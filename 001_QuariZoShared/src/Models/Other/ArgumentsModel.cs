using QuariZo.Shared.Models.Configuration;

namespace QuariZo.Shared.Models.Other
{
    /// <summary>
    /// Two configuration file paths, the environment and the language, all null until assigned.
    /// </summary>
    public class ArgumentsModel
    {
        public ArgumentsModel() { }
        public string DefaultConfigPath { get; set; }
        public string SpecificConfigPath { get; set; }
        public AppEnvironment? Environment { get; set; }
        public AppLanguage? Language { get; set; }
    }
}
