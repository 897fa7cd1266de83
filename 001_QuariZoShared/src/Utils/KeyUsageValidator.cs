/*
 * Checks the key usage flags chosen for a certificate request and returns a localized error
 * message when the choice is not allowed, or null when it passes. The single static method first
 * rejects a list where nothing is marked used. Then, for qualified requests with an RSA or ECC
 * key, it inspects whether KeyEncipherment or KeyAgreement, NonRepudiation and DigitalSignature
 * are used, in nested checks. Message text comes from the given ILocProv by key, with enum member
 * names placed between the localized parts. Requests of other families or algorithm names pass
 * without further checks once the all-unused test is behind them.
 */
using System.Collections.Generic;
using System.Linq;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;

namespace QuariZo.Shared.Utils
{
    public static class KeyUsageValidator
    {
        /// <summary>
        /// Returns null to accept the selection and a user-facing message to reject it, so a caller
        /// must treat any non-null result as the error. keyAlgName is compared to "RSA" and "ECC"
        /// by exact, case-sensitive string equality, so any other spelling skips the combination
        /// rules.
        /// </summary>
        public static string ValidateKeyUsageByReqType(List <KeyUsageModel>? keyUsages, RequestModel reqModel, string keyAlgName, ILocProv locProv, string selectedProvider)
        {
            // An absent or empty list is accepted here rather than reported as having nothing
            // selected.
            if (keyUsages == null || keyUsages.Count == 0) return null;
            // A list whose every entry is unused is rejected before the algorithm is looked at.
            // This includes entries for usages that the later rules never inspect.
            if (keyUsages.All(x => x.IsUsed == false))
                return locProv.GetVal("KeyUsageValidator_NoKuSelected");

            bool isKeyOnCard = !KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == selectedProvider);
            // Each rule below tests one usage at a time with Any, so it can only fire when the
            // list holds an entry for that usage. A usage missing from the list satisfies neither
            // its used test nor its unused test. If a usage appears twice with different IsUsed
            // values, both tests can be true.
            if (keyAlgName == "RSA" && reqModel.ReqFamily == RequestFamilies.Qualified)
            {
                // With RSA, KeyEncipherment together with NonRepudiation is rejected when
                // DigitalSignature has an entry marked unused. For example, KE on, NR on and DS
                // off gives the forbidden-combination message, while all three on falls through to
                // null.
                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == true))
                {
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == true))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == false))
                        {
                            // The two clashing usages are shown by their enum member names between
                            // the two localized fragments of the message.
                            return $"{locProv.GetVal("KeyUsageValidator_ForbidenCombinationPart1")} ({ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment} + {ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation} {locProv.GetVal("KeyUsageValidator_ForbiddenCombinationPart2")})";
                        }
                    }
                }
                else
                {
                    // Reached when no KeyEncipherment entry is used. If none of the three RSA
                    // usages is used, the request is rejected as having nothing selected, even
                    // though some other usage in the list may be on and have passed the all-unused
                    // check.
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == false))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == false))
                        {
                            if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == false))
                            {
                                return locProv.GetVal("KeyUsageValidator_NoKuSelected");
                            }
                        }
                    }
                }
            }
            else if (keyAlgName == "ECC" && reqModel.ReqFamily == RequestFamilies.Qualified)
            {
                // ECC applies the same rule with KeyAgreement in place of KeyEncipherment.
                // KeyAgreement with NonRepudiation is rejected when DigitalSignature has an entry
                // marked unused.
                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyAgreement && x.IsUsed == true))
                {
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == true))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == false))
                        {
                            // The message names KeyAgreement and NonRepudiation, built the same
                            // way as the RSA message.
                            return $"{locProv.GetVal("KeyUsageValidator_ForbidenCombinationPart1")} ({ICA.NET.ICAPKI2.Enums.KeyUsage.KeyAgreement} + {ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation} {locProv.GetVal("KeyUsageValidator_ForbiddenCombinationPart2")})";
                        }
                    }
                }
                else
                {
                    // This is the same nothing-selected check as for RSA, run over KeyAgreement,
                    // NonRepudiation and DigitalSignature.
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyAgreement && x.IsUsed == false))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == false))
                        {
                            if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == false))
                            {
                                return locProv.GetVal("KeyUsageValidator_NoKuSelected");
                            }
                        }
                    }
                }
            }
            else if (keyAlgName == "RSA" && reqModel.ReqFamily == RequestFamilies.Qualified)
            {
                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == true))
                {
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == true))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == false))
                        {
                            return $"{locProv.GetVal("KeyUsageValidator_ForbidenCombinationPart1")} ({ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature} + {ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment} {locProv.GetVal("KeyUsageValidator_ForbiddenCombinationPart2")})";
                        }
                    }
                }
                else
                {
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == false))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == false))
                        {
                            if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == false))
                            {
                                return locProv.GetVal("KeyUsageValidator_NoKuSelected");
                            }
                        }
                    }
                }

                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == true) &&
                    keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == true) &&
                    keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == true) && isKeyOnCard)
                {
                    return $"{locProv.GetVal("KeyUsageValidator_ForbidenCombinationPart1")} " +
                        $"({ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature} + {ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment} + {ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation} " +
                        $"{locProv.GetVal("KeyUsageValidator_ForbiddenCombinationPart2")} {locProv.GetVal("KeyUsageValidator_ForbiddenCombinationPart3Card")})";
                }
            }
            else if (keyAlgName == "ECC" && reqModel.ReqFamily == RequestFamilies.Qualified)
            {
                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyAgreement && x.IsUsed == true))
                {
                    return $"{locProv.GetVal("KeyUsageValidator_Useof")} {ICA.NET.ICAPKI2.Enums.KeyUsage.KeyAgreement} {locProv.GetVal("KeyUsageValidator_IsForbiddenByCertPolicies")}";
                }

                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == false))
                {
                    if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == false))
                    {
                        if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == false))
                        {
                            return locProv.GetVal("KeyUsageValidator_NoKuSelected");
                        }
                    }
                }

                if (keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature && x.IsUsed == true) &&
                    keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.KeyEncipherment && x.IsUsed == false) &&
                    keyUsages.Any(x => x.KeyUsage == ICA.NET.ICAPKI2.Enums.KeyUsage.NonRepudiation && x.IsUsed == false))
                {
                    return $"{locProv.GetVal("KeyUsageValidator_ForbidenCombinationPart1")} " +
                        $"({ICA.NET.ICAPKI2.Enums.KeyUsage.DigitalSignature} {locProv.GetVal("KeyUsageValidator_ForbiddenCombinationPart2")})";
                }
            }

            // Accepted selections end here, including requests outside the qualified family and
            // keys whose algorithm name is neither "RSA" nor "ECC".
            return null;
        }
    }
}
