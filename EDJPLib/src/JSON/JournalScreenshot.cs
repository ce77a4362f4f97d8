using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    /// <summary>
    /// Screenshot event; Filename is the game's path, e.g. "\ED_Pictures\Screenshot_0000.bmp".
    /// Body and the surface position are only present near a body.
    /// </summary>
    public class JournalScreenshot
    {
        [JsonPropertyName("timestamp")]
        public global::System.DateTime TimeStamp { get; set; }
        public string Filename { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string System { get; set; }
        public string? Body { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Heading { get; set; }
    }
}
