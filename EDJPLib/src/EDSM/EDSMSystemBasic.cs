using System.Text.Json.Serialization;
using System;

namespace EDJPLib.EDSM
{
    /// <summary>
    /// A system as EDSM names and places it: the part that EDSMSystem and EDSMSystemSphere share.
    /// Name starts empty, so a system EDSM does not know reads as Name "" and Id64 null.
    /// </summary>
    public class EDSMSystemBasic
    {
        /// <summary>
        /// The name of system
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get; set; } = "";
        /// <summary>
        /// The unique system address identifier using in the current game (64-bit id)
        /// </summary>
        [JsonPropertyName("id64")]
        public UInt64? Id64 { get; set; }
        /// <summary>
        /// 3D co-ordinates of system relative to sol, x +=1 is 1 ly
        /// </summary>
        [JsonPropertyName("coords")]
        public Coords Coords { get; set; }
    }
}
