/*
 * Stores the paths of the two visual objects at the ends of one graph segment; both are edited
 * with the VisualObjectPath editor and are exposed only as getters.
 */
using Moon.Framework.Core;

namespace TorneVio
{
    [GenerateBooster]
    public class GraphSegmentOptions
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string EndPoint0 { get { return endPoint0; } }

        [MoonTypeEditor("VisualObjectPath")]
        public string EndPoint1 { get { return endPoint1; } }

        string endPoint0, endPoint1;
    }
}
