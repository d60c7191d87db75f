/*
 * Exposes a list of graph segments to the editor as dynamic properties. The graph array and Count
 * read straight from the underlying list and are hidden from browsing, while GetProperty returns
 * the property for each item by index.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace TorneVio
{
    [GenerateBooster]
    public class GraphStructure : IDynamicProperties
    {
        readonly ListImplementation<GraphSegmentOptions> graphStructure;

        [MoonBrowsable(false)]
        public GraphSegmentOptions[] graph
        {
            get
            {
                return graphStructure.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count
        {
            get
            {
                return graphStructure.Count;
            }
        }

        public IDynamicProperty GetProperty(int index)
        {
            return graphStructure.GetProperty(index);
        }
    }
}
