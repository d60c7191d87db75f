/*
 * Describes one labyrinth version: object paths for the ball, the labyrinth, and its start and end
 * points, plus a segment graph, a list of snares and the magnet's starting position. The path
 * strings use the VisualObjectPath editor, and the nested Graph and Snares objects are built
 * through the ClassCreater converter. Every property here is read-only and returns its backing
 * field.
 */
using Moon.Framework.Core;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace TorneVio
{
    [GenerateBooster]
    public class LabirinthVersionOptions
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string BallPath { get { return ballPath; } }

        [MoonTypeEditor("VisualObjectPath")]
        public string LabirinthPath { get { return labirinthPath; } }

        [MoonTypeEditor("VisualObjectPath")]
        public string PointStart { get { return pointStart; } }

        [MoonTypeEditor("VisualObjectPath")]
        public string PointEnd { get { return pointEnd; } }

        string ballPath, labirinthPath;
        string pointStart, pointEnd;

        [MoonTypeConverter("ClassCreater")]
        public GraphStructure Graph
        {
            get { return graph; }
        }

        GraphStructure graph;

        [MoonTypeConverter("ClassCreater")]
        public SnaresList Snares
        {
            get { return snares; }
        }

        SnaresList snares;

        /// <summary>
        /// Unlike Graph and Snares, this nested value has no type converter attribute.
        /// </summary>
        public MagnetPosition MagnetStart
        {
            get { return magnetStart; }
        }

        MagnetPosition magnetStart;
    }
}
