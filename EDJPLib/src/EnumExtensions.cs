/*
 * Reads the Name from the DisplayAttribute on an enum member, such as a log level label.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace EDJPLib;

public static class EnumExtensions
{
    public static string GetDisplayName(this Enum enumValue)
    {
        return enumValue.GetType().GetMember(enumValue.ToString()).First().GetCustomAttribute<DisplayAttribute>().GetName();
    }
}
