/*
 * Declares configuration data only: visual-object path strings, a shake delay, two events and
 * three nested lists. FindClothesShared is the root. Its clothesGroups, clothesAnchors and ropes
 * each wrap a ListImplementation and expose it three ways: as an array, a Count and
 * GetProperty(index). Clothes nest two levels deep, from groups to items to path entries, while
 * rope pins and ropes are flat lists of paths, with ropes adding a main flag. None of these types
 * holds logic beyond forwarding to its list.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace WorldOfQualevia.Clothes
{
    /// <summary>
    /// Root options object. Every string member here uses the VisualObjectPath editor, so each is
    /// edited as a visual-object path.
    /// </summary>
    [GenerateBooster]
    public class FindClothesShared : BehaviorOptions
    {
        #region Имя Звука Фейда разговорившихся волонтеров

        [MoonTypeEditor("VisualObjectPath")]
        public string soundSource { get; }

        #endregion


        #region Корзинки

        [MoonTypeEditor("VisualObjectPath")]
        public string basket { get; }

        #endregion


        #region Кнопки Интенций

        [MoonTypeEditor("VisualObjectPath")]
        public string intention { get; }

        #endregion

        #region Подпись Миле и Дине

        [MoonTypeEditor("VisualObjectPath")]
        public string Mila { get; }

        [MoonTypeEditor("VisualObjectPath")]
        public string Dina { get; }


        #endregion

        [MoonTypeEditor("VisualObjectPath")]
        public string basketHitarea { get; }

        /// <summary>
        /// The attribute supplies 0.1 as this value's default.
        /// </summary>
        [MoonDefaultValue("0.100f")]
        public float delayShakeRope { get; }

        /// <summary>
        /// Built through the ClassCreater converter, like clothesAnchors and ropes, rather than
        /// edited as a plain value.
        /// </summary>
        [MoonTypeConverter("ClassCreater")]
        public ClothesGroups clothesGroups { get; }

        [MoonTypeConverter("ClassCreater")]
        public RopePin clothesAnchors { get; }

        [MoonTypeConverter("ClassCreater")]
        public Rope ropes { get; }

        [MoonUrl]
        public Event screenBlackOut { get; }

        [MoonUrl]
        public Event clothesFound { get; }
    }

    [GenerateBooster]
    public class ClothesGroups : IDynamicProperties
    {
        /// <summary>
        /// Single backing store: _clothesGroup, Count and GetProperty all read from it, so they
        /// stay consistent with one another.
        /// </summary>
        readonly ListImplementation<ClothesItem> clothes_Group;

        [MoonBrowsable(false)]
        public ClothesItem[] _clothesGroup
        {
            get
            {
                return clothes_Group.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count { get => clothes_Group.Count; }

        /// <summary>
        /// Passes index straight through with no range check here, so bounds handling rests with
        /// ListImplementation.
        /// </summary>
        public IDynamicProperty GetProperty(int index)
        {
            return clothes_Group.GetProperty(index);
        }
    }

    [GenerateBooster]
    public class ClothesItem : IDynamicProperties
    {
        /// <summary>
        /// Label for this item. Its paths live in clothes_Item, one ClothesProps per entry.
        /// </summary>
        public string clothesName { get; }

        readonly ListImplementation<ClothesProps> clothes_Item;

        [MoonBrowsable(false)]
        public ClothesProps[] clothesItem
        {
            get
            {
                return clothes_Item.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count { get => clothes_Item.Count; }

        public IDynamicProperty GetProperty(int index)
        {
            return clothes_Item.GetProperty(index);
        }
    }

    [GenerateBooster]
    public class ClothesProps
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string path { get; }
    }

    [GenerateBooster]
    public class RopePin : IDynamicProperties
    {
        /// <summary>
        /// Backs ropePin, Count and GetProperty, following the same forwarding pattern as
        /// ClothesGroups.
        /// </summary>
        readonly ListImplementation<RopePinProps> rope_Pin;

        [MoonBrowsable(false)]
        public RopePinProps[] ropePin
        {
            get
            {
                return rope_Pin.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count { get => rope_Pin.Count; }

        public IDynamicProperty GetProperty(int index)
        {
            return rope_Pin.GetProperty(index);
        }
    }

    [GenerateBooster]
    public class RopePinProps
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string path { get; }
    }

    [GenerateBooster]
    public class Rope : IDynamicProperties
    {
        /// <summary>
        /// Backs rope, Count and GetProperty. Each entry pairs a path with the main flag.
        /// </summary>
        readonly ListImplementation<RopeProps> _rope;

        [MoonBrowsable(false)]
        public RopeProps[] rope
        {
            get
            {
                return _rope.ListItems;
            }
        }

        [MoonBrowsable(false)]
        public int Count { get => _rope.Count; }

        public IDynamicProperty GetProperty(int index)
        {
            return _rope.GetProperty(index);
        }
    }

    [GenerateBooster]
    public class RopeProps
    {
        [MoonTypeEditor("VisualObjectPath")]
        public string path { get; }
        /// <summary>
        /// Only rope entries carry this flag, and nothing here limits how many entries set it true.
        /// </summary>
        public bool main { get; }
    }
}
