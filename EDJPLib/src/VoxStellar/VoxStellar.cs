/*
 * Builds the request body for a boxel submission: a commander name plus a nested data object
 * carrying boxel_name. Both constructors create Data, so it is non-null when the body is
 * serialised.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.VoxStellar
{
    public class VoxStellar
    {
        [JsonPropertyName("commander")]
        public string Commander { get; set; }
        [JsonPropertyName("data")]
        public VoxStellarData Data { get; set; }
        public VoxStellar() 
        {
            Data = new VoxStellarData();
        }

        public VoxStellar(string theCommander, string theBoxel) 
        {
            Commander = theCommander;
            Data = new VoxStellarData();
            Data.BoxelName = theBoxel;
        }
    }
}
