/*
 * Profile kinds with explicit values 0 to 14, so stored or serialized numbers do not shift when
 * members are reordered. Display Name gives each member a name string. MANDATE = 7 has no Display
 * attribute, so looking up its display name finds none.
 */
using System.ComponentModel.DataAnnotations;

namespace QuariZo.Shared.Models.Request
{
    public enum ProfileTypes
    {
        [Display(Name = "ProfileTypes_None")] None = 0,
        [Display(Name = "ProfileTypes_Physical")]NATURAL_PERSON = 1,
        [Display(Name = "ProfileTypes_LegalEntity")]LEGAL_ENTITY = 2,
        [Display(Name = "ProfileTypes_Employee")]EMPLOYEE = 3,
        [Display(Name = "ProfileTypes_SelfEmployed")]SELF_EMPLOYED = 4,
        [Display(Name = "ProfileTypes_Pseudonym")]PSEUDONYM = 5,
        [Display(Name = "ProfileTypes_Employee")]SERVER = 6,
        MANDATE = 7,
        [Display(Name = "ProfileTypes_SSL_DV")]SSL_DV = 8,
        [Display(Name = "ProfileTypes_SSL_OV")]SSL_SV = 9,
        [Display(Name = "ProfileTypes_OPERATOR")]RA_OPERATOR = 10,
        [Display(Name = "ProfileTypes_dalnevioElb")]DALNEVIO_ELB = 11,
        [Display(Name = "ProfileTypes_dalnevioFlexims")]DALNEVIO_FLEXIMS = 12,
        [Display(Name = "ProfileTypes_QWAC")]QWAC = 13,
        [Display(Name = "PSD2")] PSD2 = 14
    }
}
