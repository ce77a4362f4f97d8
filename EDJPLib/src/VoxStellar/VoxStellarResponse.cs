/*
 * Reads only the message field from the service's JSON reply.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.VoxStellar
{
    internal class VoxStellarResponse
    {
        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
