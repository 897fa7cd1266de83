/*
 * Two modes for setting key info, each tagged with a Display name string for the UI.
 */
using System.ComponentModel.DataAnnotations;

namespace QuariZo.Shared.Models.Request
{
    public enum SetKeyInfoModes
    {

        [Display(Name = "SetKeyInfoModes_Classic")]
        Classic,

        [Display(Name = "SetKeyInfoModes_Expert")]
        Expert
    }
}
