/*
 * Declares an empty class with no properties, fields or behaviour.
 */
using EDJPLib.JSON;
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class EDJPBody
    {
    }
}
