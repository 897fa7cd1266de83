namespace QuariZo.Shared.Models.Other
{
    /// <summary>
    /// Two configuration file paths, both null until assigned.
    /// </summary>
    public class ArgumentsModel
    {
        public ArgumentsModel() { }
        public string DefaultConfigPath { get; set; }
        public string SpecificConfigPath { get; set; }
    }
}
