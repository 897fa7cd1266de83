/*
 * Turns command-line input into settings objects by one of two routes. ParseArguments reads
 * key=value tokens into an ArgumentsModel. The static ParseNamedArguments reads '--flag value'
 * tokens into NamedArguments and uses the process command line when no array is given.
 * UseNamedArguments chooses the route by looking for the '--use-named-args' token, and
 * ParseNamedArguments refuses to run without it. The OrThrow extension turns a missing required
 * value into an ArgumentNullException named after the caller's expression.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Other;
using Microsoft.Extensions.Logging;
using System.Runtime.CompilerServices;

namespace QuariZo.Shared.Services.Other {
    public class ArgumentParser {
        private readonly ILogger<ArgumentParser> _log;

        public ArgumentParser(ILogger<ArgumentParser> log) {
            _log = log;
        }

        /// <summary>
        /// Each token is handled on its own, so a later token with the same key overwrites an
        /// earlier one. Unknown keys are ignored without a log entry. Keys match case-sensitively,
        /// and 'pathconfig' and 'SpecificConfigPath' set the same property.
        /// </summary>
        public ArgumentsModel ParseArguments(string[] args) {
            var parsed = new ArgumentsModel();
            // A null or empty array returns the defaults unchanged.
            if(args == null || args.Length == 0) {
                return parsed;
            }

            foreach(var arg in args) {
                _log.LogDebug("Parsign arg - {0}", arg);

                // Only tokens with exactly one '=' are used: 'Key=Value' splits into two parts,
                // while 'x' or 'a=b=c' give one or three parts and are skipped.
                var splited = arg.Split('=');
                if(splited.Length == 2) {
                    // Enum names match case-insensitively. An unknown name throws, the catch logs
                    // it, and that property keeps its default while the loop moves on to the next
                    // token.
                    try {
                        if(splited[0] == "pathconfig" || splited[0] == "SpecificConfigPath") {
                            parsed.SpecificConfigPath = splited[1];
                        }
                        else if(splited[0] == "DefaultConfigPath") {
                            parsed.DefaultConfigPath = splited[1];
                        }
                        else if(splited[0] == "Environment") {
                            parsed.Environment = Enum.Parse<AppEnvironment>(splited[1], true);
                        }
                        else if(splited[0] == "Language") {
                            parsed.Language = Enum.Parse<AppLanguage>(splited[1], true);
                        }
                    }
                    catch(Exception ex) {
                        _log.LogError("Failed to set property {0} with value {1}. ErrorDetails {2}", splited[0], splited[1], ex);
                    }
                }
            }

            return parsed;
        }

        /// <summary>
        /// This reads the process command line (unless given other arguments), not the array passed
        /// to ParseArguments.
        /// </summary>
        public static bool UseNamedArguments(string[]? args = null) {
            return (args ?? Environment.GetCommandLineArgs()).Contains("--use-named-args");
        }

        /// <summary>
        /// Environment.GetCommandLineArgs includes the program path as its first element. Only the
        /// '--renewal' mode produces a result, and every other input ends in an exception.
        /// </summary>
        public static NamedArguments ParseNamedArguments(string[]? args = null) {
            args ??= Environment.GetCommandLineArgs();
            if(!UseNamedArguments(args)) {
                throw new InvalidOperationException("Named arguments are not used.");
            }




            // Returns the token after the first occurrence of arg. It returns null when arg is
            // absent, is the last token, or is followed by another '--' token, so
            // '--renewal-reader --renewal-operator' leaves the reader null.
            string? findArg(string arg) {
                var index = Array.IndexOf(args, arg);

                if(index != -1 && index + 1 < args.Length && !args[index + 1].StartsWith("--")) {
                    return args[index + 1];
                }

                return null;
            }

            bool hasFlag(string flag) {
                return Array.IndexOf(args, flag) != -1;
            }

            // Matching is case-insensitive. A missing or unknown value falls back to Prod.
            var env = Enum.TryParse<AppEnvironment>(findArg("--environment"), true, out var parsedEnv) ? parsedEnv : AppEnvironment.Prod;
            // An absent or unknown language gives null rather than a default.
            AppLanguage? language = Enum.TryParse<AppLanguage>(findArg(NamedArguments.LANGUAGE), true, out var parsedLang) ? parsedLang : null;

            if(Array.IndexOf(args, "--renewal") != -1) {
                var reader = findArg("--renewal-reader");
                var fileName = findArg("--renewal-request-file");
                var hasOperator = hasFlag("--renewal-operator");
                var operatorSN = findArg("--renewal-cert-sn");
                var changeCard = hasFlag("--renewal-change-card");
                var ignoredReader = findArg("--renewal-ignored-readers");
                var cardRestircitionsFile = findArg("--card-restrictions-file");

                // Checks run in order: the request file first, then the operator serial number,
                // and the reader last, inside the constructor call through OrThrow.
                if(string.IsNullOrEmpty(fileName)) {
                    throw new InvalidOperationException("Request file is not specified.");
                }

                if(hasOperator && string.IsNullOrEmpty(operatorSN)) {
                    throw new InvalidOperationException("Operator certificate serial number is not specified but '--renewal-operator' flag is present!");
                }


                string[]? CardRestricitions = null;

                // File.Exists returns false for a null or missing path. In that case the prefixes
                // become an empty array, while CardRestrictionsFile still holds the given path.
                if(File.Exists(cardRestircitionsFile)) {
                    CardRestricitions = File.ReadAllLines(cardRestircitionsFile);
                }

                return new NamedArguments.RenewalArguments(
                    reader.OrThrow(),
                    new FileInfo(fileName),
                    hasOperator,
                    operatorSN,
                    changeCard,
                    ignoredReader) {
                    Environment = env,
                    Language = language,
                    CardRestrictionsFile = cardRestircitionsFile,
                    RestricedCardPrefixes = CardRestricitions ?? Array.Empty<string>()
                };

            }

            throw new NotSupportedException("No supported named arguments found. Only '--renewal' arguments are currently supported!");
        }
    }

    internal static class ArgumentExtensions {
        /// <summary>
        /// Returns t when it is not null and otherwise throws ArgumentNullException. The parameter
        /// name is the caller's expression text, so reader.OrThrow() reports 'reader'.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.StackTraceHidden]
        [return: System.Diagnostics.CodeAnalysis.NotNull]
        public static T OrThrow<T>(this T? t, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(t))] string name = "") {
            return t ?? throw new ArgumentNullException(name);
        }
    }
}
