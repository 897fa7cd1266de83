/*
 * Lists where a key can be stored: none, an IcaSmartCard, another smart card, or software. Each
 * member carries a Display name string.
 */
using System.ComponentModel.DataAnnotations;

namespace QuariZo.Shared.Models.Request
{
    public enum StorageTypes
    {
        [Display(Name = "StorageTypes_None")]
        None,
        [Display(Name ="StorageTypes_IcaSmartCard")]
        IcaSmartCard,
        [Display(Name = "StorageTypes_OtherSmartCard")]
        OtherSmartCard,
        [Display(Name = "StorageTypes_Software")]
        Software
    }
}
