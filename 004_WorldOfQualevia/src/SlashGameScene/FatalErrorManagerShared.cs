/*
 * Holds the editor-set options for the fatal-error symbols: a visibility flag and a list of symbol
 * paths that FatalErrorManager resolves on load. ErrorsList exposes its entries through ESList and
 * gives the editor its properties and count by delegating to the wrapped list.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using StandartBehaviors.SystemBehaviors;

namespace WorldOfQualevia.SlashGameScene
{
    [GenerateBooster]
    public class FatalErrorManagerShared : PrefabBehaviorOptions<PrefabInputEventsInternalOptions>
    {
        [MoonTypeConverter("ClassCreater")]
        public ErrorsList ErrorsList { get; }

        /// <summary>
        /// Defaults to hidden; FatalErrorManager copies this flag onto its object in Load.
        /// </summary>
        bool _visible = false;
        public bool visible => _visible;
        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }
    }

    [GenerateBooster]
    public class ErrorsList : IDynamicProperties
    {
        [MoonBrowsable(false)]
        public ErrorSymbol[] ESList { get { return esList.ListItems; } }

        /// <summary>
        /// Backs ESList, GetProperty and Count, so the editor view and the runtime array come from
        /// the same items.
        /// </summary>
        readonly ListImplementation<ErrorSymbol> esList;

        /// <summary>
        /// Возвращает свойства, которые будут доступны в редакторе
        /// </summary>
        /// <param name="index">индекс свойства в списке</param>
        /// <returns></returns>
        public IDynamicProperty GetProperty(int index)
        {
            return esList.GetProperty(index);
        }

        /// <summary>
        /// Возвращает количество свойств в данном объекте
        /// </summary>
        [MoonBrowsable(false)]
        public int Count { get { return esList.Count; } }
    }

    [GenerateBooster]
    public class ErrorSymbol
    {
        string _path;
        public string path => _path;
    }
}
