/*
 * Flags enum: RSA | ECC = 3 means both algorithms, and None = 0 means neither.
 */
using System;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    [Flags]
    public enum KeyAlgorithms
    {
        None = 0,
        RSA = 1,
        ECC = 2
    }
}
