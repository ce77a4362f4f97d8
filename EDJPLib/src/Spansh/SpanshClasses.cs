/*
 * Maps responses from a routing service. The constructors pre-create Route and an empty
 * SystemJumps list, so both are non-null when the JSON omits them.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.Spansh
{
    public class SpanshRoute
    {
        [JsonPropertyName("system_jumps")]
        public List<SpanshRouteSystem> SystemJumps { get; set; }

        public SpanshRoute()
        {
            SystemJumps = new List<SpanshRouteSystem>();
        }
    }

    public class SpanshRouteContainer
    {
        [JsonPropertyName("result")]
        public SpanshRoute Route { get; set; }

        public SpanshRouteContainer() { 
            Route = new SpanshRoute();
        }
    }

    /// <summary>
    /// Unlike the route wrapper, this leaves System null when the "system" field is absent.
    /// </summary>
    public class SpanshSystemContainer
    {
        [JsonPropertyName("system")]
        public SpanshSystem System { get; set; }
    }
}
