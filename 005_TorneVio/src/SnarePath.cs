/*
 * Holds the path of one snare visual object, edited with the VisualObjectPath editor and exposed
 * only as a getter.
 */
using Moon.Framework.Core;

namespace TorneVio
{
    [GenerateBooster]
    public class SnarePath
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string Snare
        {
            get
            {
                return snare;
            }
        }

        string snare;
    }
}
