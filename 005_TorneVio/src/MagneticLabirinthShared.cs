/*
 * Shared options for the magnetic labyrinth behavior, which the registrator pairs with
 * MagneticLabirinthScene. They hold the magnet's object path and its X and Y limits, the ball
 * speed, a list of labyrinth versions, and two events for losing the ball and finishing the task.
 * The version list reaches the editor through IDynamicProperties: Count and GetProperty forward to
 * the list, while the raw array and count are hidden from browsing.
 */
using TorneVio;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Mathematics;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace TorneVio
{
    [GenerateBooster]
    public class MagneticLabirinthShared : BehaviorOptions, IDynamicProperties
    {
        #region Properties

        #region Magnet

        [MoonTypeEditor("VisualObjectPath")]
        public string MagnetPath { get { return magnetPath; } }

        /// <summary>
        /// These limits are returned exactly as stored; nothing in this class checks that each
        /// minimum is below its maximum.
        /// </summary>
        public float MagnetMinX { get { return magnetMinX; } }

        public float MagnetMaxX { get { return magnetMaxX; } }

        public float MagnetMinY { get { return magnetMinY; } }

        public float MagnetMaxY { get { return magnetMaxY; } }

        string magnetPath;
        float magnetMinX, magnetMaxX, magnetMinY, magnetMaxY;
        #endregion

        public float BallSpeed
        {
            get
            {
                return ballSpeed;
            }
        }


        /// <summary>
        /// Each item is listed under the name labirinthVersion, shown in the browser, and created
        /// with the ClassCreater converter, the same converter used for Graph and Snares inside
        /// each version.
        /// </summary>
        readonly ListImplementation<LabirinthVersionOptions> labVersionList = new ListImplementation<LabirinthVersionOptions>("labirinthVersion", new MoonBrowsableAttribute(true), new MoonTypeConverterAttribute("ClassCreater"));

        [MoonBrowsable(false)]
        public LabirinthVersionOptions[] labirinthVersions
        {
            get
            {
                return labVersionList.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count
        {
            get
            {
                return labVersionList.Count;
            }
        }

        /// <summary>
        /// The index goes straight to the list, so ListImplementation decides what happens when it
        /// is out of range.
        /// </summary>
        public IDynamicProperty GetProperty(int index)
        {
            return labVersionList.GetProperty(index);
        }

        /// <summary>
        /// Both events are marked MoonUrl and return the event fields declared below.
        /// </summary>
        [MoonUrl]
        public Event onLoseBall
        {
            get
            {
                return onLoseBallEvent;
            }
        }

        [MoonUrl]
        public Event OnFinishTask
        {
            get
            {
                return onFinishTaskEvent;
            }
        }

        float ballSpeed;
        Event onLoseBallEvent, onFinishTaskEvent;

        #endregion Properties

    }
}
