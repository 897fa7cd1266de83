/*
 * Extension that returns an enum value's DisplayAttribute name, found through the type member
 * whose name matches the value's ToString() text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace QuariZo.Shared.Utils
{
    public static class EnumUtils
    {
        public static string GetDisplayName(this Enum enumValue)
        {
            return enumValue.GetType().GetMember(enumValue.ToString())
                            .First()
                            .GetCustomAttribute<DisplayAttribute>()
                            .GetName();
        }
    }
}
