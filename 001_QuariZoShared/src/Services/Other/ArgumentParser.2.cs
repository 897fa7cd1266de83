/*
 * Turns command-line arguments of the form key=value into an ArgumentsModel, filling only the two
 * config path properties and leaving the model at its defaults for anything else.
 */
using QuariZo.Shared.Models.Other;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Services.Other;

public class ArgumentParser
{
    private readonly ILogger<ArgumentParser> _log;
    
    public ArgumentParser(ILogger<ArgumentParser> log)
    {
        _log= log;
    }

    public ArgumentsModel ParseArguments(string[] args)
    {
        ArgumentsModel argsModel = new ArgumentsModel();

        // Null or empty input returns a model with default values rather than failing.
        if (args == null || args.Length == 0)
        {
            return argsModel;
        }

        foreach (string arg in args)
        {
            _log.LogDebug("Parsign arg - {0}", arg);

            // Only an argument that splits into exactly two parts counts, so "flag" and "a=b=c"
            // are ignored; keys compare case-sensitively and a later duplicate overwrites an
            // earlier one.
            var keyValue = arg.Split('=');
            if (keyValue.Length == 2)
            {
                try
                {
                    if (keyValue[0] == "pathconfig" || keyValue[0] == "SpecificConfigPath")
                    {
                        argsModel.SpecificConfigPath = keyValue[1];
                    }
                    else if (keyValue[0] == "DefaultConfigPath")
                    {
                        argsModel.DefaultConfigPath = keyValue[1];
                    }
                }
                catch (Exception ex)
                {
                    _log.LogError("Failed to set property {0} with value {1}. ErrorDetails {2}", keyValue[0], keyValue[1], ex);
                }
            }
        }

        return argsModel;
    }
}
