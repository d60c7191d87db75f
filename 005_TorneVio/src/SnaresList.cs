/*
 * Exposes the list of SnarePath entries to the editor as dynamic properties. Snares and Count read
 * straight from the list and are hidden from browsing, and GetProperty returns the entry's
 * property at a given index.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace TorneVio
{
    [GenerateBooster]
    public class SnaresList : IDynamicProperties
    {
        readonly ListImplementation<SnarePath> _snares;

        [MoonBrowsable(false)]
        public SnarePath[] Snares
        {
            get
            {
                return _snares.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count
        {
            get
            {
                return _snares.Count;
            }
        }

        public IDynamicProperty GetProperty(int index)
        {
            return _snares.GetProperty(index);
        }
    }
}
