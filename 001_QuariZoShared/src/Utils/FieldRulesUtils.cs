/*
 * Copies values between properties of a view-model object, reached by '/'-separated property
 * paths, when the field at a given path changes. ApplyCopyRules sends one source value to each
 * matching rule's destination, and ApplyJoinAndCopyRules concatenates several string sources into
 * one destination. Both resolve paths through GetPropValueByPath and write by setting a property
 * named Value on the object that the destination path resolves to. Both catch and log any
 * exception, so a failing rule never reaches the caller, and rules applied before the failure stay
 * applied.
 */
using QuariZo.Shared.Models.Configuration;
using Microsoft.Extensions.Logging;
using System.Reflection;
using System.Text;

namespace QuariZo.Shared.Utils {
    public static class FieldRulesUtils {
        /// <summary>
        /// Example: propPath "Applicant.FirstName" becomes "Applicant/FirstName", a rule with
        /// SourceField "FirstName" matches, and the object found at that full path is written into
        /// each matching rule's DestField.
        /// </summary>
        public static void ApplyCopyRules(ILogger log, List<CopyRule> copyRules, object sourceVM, string propPath) {
            try {
                if (copyRules == null || copyRules.Count == 0) {
                    return;
                }

                // The incoming path is dot-separated, while rule paths use '/', so it is
                // normalized before matching. Matching is on whole path segments, so a rule whose
                // SourceField is "A/B" also fires for "X/A/B/C".
                var correctedPropPath = propPath?.Replace(".", "/");
                var rulesToApply = copyRules.Where(x => correctedPropPath != null && ("/" + correctedPropPath + "/").Contains("/" + x.SourceField + "/"))?.ToList();

                if (rulesToApply?.Count > 0) {
                    log.LogInformation("ApplyCopyRules({PropPath})...", propPath);
                    log.LogInformation("Found {RulesCount} rules. Starting to apply them...", rulesToApply.Count);

                    log.LogInformation("Getting value from source field ({correctedPropPath})...", correctedPropPath);
                    // The value is read once, before the loop. It is whatever the full path
                    // resolves to, with no further unwrapping, so a wrapper object at the end of
                    // the path is itself what gets assigned.
                    var sourceValue = GetPropValueByPath(sourceVM, correctedPropPath);

                    foreach (var rule in rulesToApply) {
                        log.LogInformation("Copyying source value to destination field ({DestinationFieldPath})...", rule.DestField);
                        var destProp = GetPropValueByPath(sourceVM, rule.DestField);
                        // A destination that resolves to null or has no Value property is skipped
                        // without logging.
                        var property = destProp?.GetType()?.GetProperty("Value");
                        if (property == null) {
                            continue;
                        }

                        property.SetValue(destProp, sourceValue);
                    }

                    log.LogInformation("Rules successfully applied");
                }
            }
            catch (Exception ex) {
                log.LogError(ex, "ApplyCopyRules() FAILED!!!");
            }
        }

        public static void ApplyJoinAndCopyRules(ILogger log, List<JoinAndCopyRule> joinAndCopyRules, object sourceVM, string propPath) {
            try {
                if (joinAndCopyRules == null || joinAndCopyRules.Count == 0) {
                    return;
                }

                log.LogInformation("ApplyJoinAndCopyRules({PropPath})...", propPath);
                var correctedPropPath = propPath.Replace(".", "/");
                // Here a rule fires when any of its join sources occurs anywhere in the path as a
                // plain substring. propPath must not be null, or the Replace call above throws
                // into the catch.
                var rulesToApply = joinAndCopyRules.Where(x => x.JoinRules.Any(y => correctedPropPath.Contains(y.SourceField)))?.ToList();
                if (rulesToApply?.Count > 0) {
                    log.LogInformation("Found {RulesCount} copyAndJoin rules", rulesToApply.Count);

                    foreach (var rule in rulesToApply) {
                        var sb = new StringBuilder();
                        var delimiter = "";

                        log.LogInformation("Collecting values from source fields...");
                        foreach (var joinRule in rule.JoinRules) {
                            var sourceProp = GetPropValueByPath(sourceVM, joinRule.SourceField);
                            // Sources that are not strings give null here and are treated as
                            // empty. An unresolved path gives null and is treated as empty too.
                            var val = sourceProp?.GetType()?.GetProperty("Value")?.GetValue(sourceProp) as string;
                            if (!string.IsNullOrWhiteSpace(val)) {
                                if (sb.Length > 0) {
                                    //ak viac hodnot
                                    sb.Append(delimiter);
                                }
                                // The delimiter written before a value belongs to the previous
                                // non-blank source. Example: "John" with Delimiter "," followed by
                                // "Doe" with Delimiter null gives "John,Doe"; a null delimiter
                                // becomes a space only for a value that comes after it.
                                delimiter = joinRule.Delimiter ?? " ";
                                sb.Append(val);
                            }
                        }

                        log.LogInformation("Copyying joined value to target field {DestField}...", rule.DestField);
                        var destProp = GetPropValueByPath(sourceVM, rule.DestField);
                        var property = destProp?.GetType()?.GetProperty("Value");
                        if (property == null) {
                            continue;
                        }

                        // When every source is blank, this writes an empty string over the
                        // destination.
                        property.SetValue(destProp, sb.ToString());
                        log.LogInformation("Join And Copy rule successfully processed");
                    }
                }
            }
            catch (Exception ex) {
                log.LogError(ex, "ApplyJoinAndCopyRules() FAILED!!!");
            }
        }

        /// <summary>
        /// Follows the path with case-sensitive public property lookups. A null value or a missing
        /// property stops the walk and returns the object reached so far, so an unresolved path may
        /// yield an intermediate object instead of null. A null path throws in Split.
        /// </summary>
        private static object? GetPropValueByPath(object sourceObject, string path) {
            var propertyNames = path.Split('/');
            var v = sourceObject;
            foreach (var propertyName in propertyNames) {
                if (v == null) {
                    break;
                }

                var prop = v.GetType().GetProperty(propertyName);
                if (prop == null) {
                    break;
                }

                v = prop.GetValue(v, null);
            }
            return v;
        }
    }
}
