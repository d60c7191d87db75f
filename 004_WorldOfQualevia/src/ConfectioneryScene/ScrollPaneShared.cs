/*
 * Editor options for ScrollPane: paths to the frame, fill and mask panels, the button width, the
 * drag multiplier and a nested list of sample groups. SamplesCollection holds the groups, each
 * SampleData holds XSample entries, and each entry's path names a button prefab. ScrollPane.Load
 * walks samplesGroup and then Sample, in order.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace WorldOfQualevia.ConfectioneryScene
{
    [GenerateBooster]
    public class ScrollPaneShared : BehaviorOptions
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string paneFrame { get; }

        [MoonTypeEditor("VisualObjectPath")]
        public string paneFill { get; }

        [MoonTypeEditor("VisualObjectPath")]
        public string paneMask { get; }

        /// <summary>
        /// Sets both the spacing of laid-out buttons and the half-width used by the edge-wrap test.
        /// </summary>
        [MoonDefaultValue("50.000f")]
        public float buttonWidth { get; }

        /// <summary>
        /// Multiplies each drag step; at 1 the row follows the finger exactly. The inertial glide
        /// does not use it.
        /// </summary>
        [MoonDefaultValue("1.0f")]
        public float scrollDeceleration { get; }

        [MoonTypeConverter("ClassCreater")]
        public SamplesCollection samplesByGroup { get; }
    }

    [GenerateBooster]
    public class SamplesCollection : IDynamicProperties
    {
        readonly ListImplementation<SampleData> sGroup;

        /// <summary>
        /// Exposes the stored items as an array; Count and GetProperty serve the editor's dynamic
        /// property list.
        /// </summary>
        [MoonBrowsable(false)]
        public SampleData[] samplesGroup => sGroup.ListItems;

        [MoonBrowsable(false)]
        public int Count => sGroup.Count;

        public IDynamicProperty GetProperty(int index) { return sGroup.GetProperty(index); }
    }

    [GenerateBooster]
    public class SampleData : IDynamicProperties
    {
        readonly ListImplementation<XSample> xSample;

        [MoonBrowsable(false)]
        public XSample[] Sample => xSample.ListItems;

        [MoonBrowsable(false)]
        public int Count => xSample.Count;

        public IDynamicProperty GetProperty(int index) { return xSample.GetProperty(index); }
    }

    [GenerateBooster]
    public class XSample
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string sample { get; }
    }
}
