/*
 * Holds the editable settings of the slash game. SlashGameShared carries the score target, events,
 * falling physics, time scale, marker and effect paths, and four nested lists. Each list class
 * wraps a ListImplementation of one item type, exposes its items as an array and a count marked
 * MoonBrowsable(false), and passes index-based property lookups through GetProperty. The item
 * types XItem, BlotPath, SlashFlash and BasketProperties are plain read-only property bags. Every
 * property reads a private field that starts at its type's default, or at a new empty list for the
 * four list properties, and none of the shown types assign them.
 */
using System.Diagnostics;
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace WorldOfQualevia.SlashGameScene {
  /// <summary>
  /// класс со случайными спавнами предметов
  /// </summary>
  [GenerateBooster]
  public class SlashGameShared: BehaviorOptions {
    /// <summary>
    /// необходимое количество очков
    /// </summary>
    public int maxScore { get { return _maxScore; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]int _maxScore = default(int);

    /// <summary>
    /// обновление для игры
    /// </summary>
    [MoonUrl] public Event gameEnd { get { return _gameEnd; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]Event _gameEnd = default(Event);

    /// <summary>
    /// обновление счетчика очков
    /// </summary>
    [MoonUrl] public Event updateScore { get { return _updateScore; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]Event _updateScore = default(Event);

    /// <summary>
    /// обновление для порции
    /// </summary>
    [MoonUrl] public Event portionEnd { get { return _portionEnd; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]Event _portionEnd = default(Event);

    /// <summary>
    /// Ускорение для падения объектов
    /// </summary>
    public float accelerationG { get { return _accelerationG; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]float _accelerationG = default(float);

    /// <summary>
    /// Максимальная возможная скорость объектов
    /// </summary>
    public float maxVelocityY { get { return _maxVelocityY; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]float _maxVelocityY = default(float);

    /// <summary>
    /// Если нужно увеличить/уменьшить скорость анимации
    /// </summary>
    [MoonDefaultValue("1.000f")] public float timeScale { get { return _timeScale; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]float _timeScale = default(float);

    /// <summary>
    /// Префаб для украшения от бомбы
    /// </summary>
    [MoonTypeEditor("VisualObjectPath")] public string bombExplosion { get { return _bombPrefab; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]string _bombPrefab = default(string);

    /// <summary>
    /// маркер ограничения пространства игры
    /// </summary>
    [MoonTypeEditor("VisualObjectPath")] public string leftSideMarker { get { return _leftSideMarker; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]string _leftSideMarker = default(string);

    /// <summary>
    /// маркер ограничения пространства игры
    /// </summary>
    [MoonTypeEditor("VisualObjectPath")] public string rightSideMarker { get { return _rightSideMarker; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]string _rightSideMarker = default(string);

    /// <summary>
    /// массив случайших объектов
    /// </summary>
    [MoonTypeConverter("ClassCreater")] public FlyingObjects FlyingObjects { get { return _FlyingObjects; } }[DebuggerBrowsable(DebuggerBrowsableState.Never)] FlyingObjects _FlyingObjects = new FlyingObjects();

    /// <summary>
    /// массив клякс
    /// </summary>
    [MoonTypeConverter("ClassCreater")] public BlotsList BlotsList { get { return _BlotsList; } }[DebuggerBrowsable(DebuggerBrowsableState.Never)] BlotsList _BlotsList = new BlotsList();

    /// <summary>
    /// массив вспышек от разрезанных бомб
    /// </summary>
    [MoonTypeConverter("ClassCreater")] public SlashFlashList SlashFlashList { get { return _SlashFlashList; } }[DebuggerBrowsable(DebuggerBrowsableState.Never)] SlashFlashList _SlashFlashList = new SlashFlashList();

    /// <summary>
    /// массив с свойствами для корзин
    /// </summary>
    [MoonTypeConverter("ClassCreater")] public BasketPropertiesList IndexOfBaskets { get { return _IndexOfBaskets; } }[DebuggerBrowsable(DebuggerBrowsableState.Never)] BasketPropertiesList _IndexOfBaskets = new BasketPropertiesList();
  }
  /// <summary>
  /// Falling-object entries; Objects returns the inner list's items as an array and Count gives
  /// their number.
  /// </summary>
  [GenerateBooster]
  public class FlyingObjects: IDynamicProperties {

    /// <summary>
    /// readonly fixes only the reference; the items themselves are held and changed inside the
    /// list.
    /// </summary>
    readonly ListImplementation<XItem> ObjectsList = new ListImplementation<XItem>();

    [MoonBrowsable(false)]
    public XItem[] Objects { get { return ObjectsList.ListItems; } }
        
    [MoonBrowsable(false)]
    public  int Count { get { return ObjectsList.Count; } }
                
    /// <summary>
    /// Returns whatever the inner list gives for that index; the index rules are the list's own.
    /// </summary>
    public IDynamicProperty GetProperty(int index) {
      return ObjectsList.GetProperty(index);
    }

  }
  /// <summary>
  /// Same shape as FlyingObjects, holding one BlotPath per blot prefab.
  /// </summary>
  [GenerateBooster]
  public class BlotsList: IDynamicProperties {

    readonly ListImplementation<BlotPath> Blot_List = new ListImplementation<BlotPath>();

    [MoonBrowsable(false)]
    public BlotPath[] Blots { get { return Blot_List.ListItems; } }
        
    [MoonBrowsable(false)]
    public  int Count { get { return Blot_List.Count; } }
                
    public IDynamicProperty GetProperty(int index) {
      return Blot_List.GetProperty(index);
    }

  }
  /// <summary>
  /// Same pattern for the flash prefab paths.
  /// </summary>
  [GenerateBooster]
  public class SlashFlashList: IDynamicProperties {

    readonly ListImplementation<SlashFlash> sfList = new ListImplementation<SlashFlash>();

    [MoonBrowsable(false)]
    public SlashFlash[] SFFList { get { return sfList.ListItems; } }
        
    [MoonBrowsable(false)]
    public  int Count { get { return sfList.Count; } }
                
    public IDynamicProperty GetProperty(int index) {
      return sfList.GetProperty(index);
    }

  }
  /// <summary>
  /// Same pattern for basket settings; SlashGameShared exposes it under the name IndexOfBaskets.
  /// </summary>
  [GenerateBooster]
  public class BasketPropertiesList: IDynamicProperties {

    readonly ListImplementation<BasketProperties> bpList = new ListImplementation<BasketProperties>();

    [MoonBrowsable(false)]
    public BasketProperties[] BPList { get { return bpList.ListItems; } }
        
    [MoonBrowsable(false)]
    public  int Count { get { return bpList.Count; } }
                
    public IDynamicProperty GetProperty(int index) {
      return bpList.GetProperty(index);
    }

  }
  /// <summary>
  /// One falling-object entry: prefab path, scale, toxic flag and blot colour; unset, scale is 0
  /// and toxic is false.
  /// </summary>
  [GenerateBooster]
  public class XItem {
    /// <summary>
    /// префаб кокретного фиксированного объекта
    /// </summary>
    [MoonTypeEditor("VisualObjectPath")] public string path { get { return _path; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]string _path = default(string);

    /// <summary>
    /// масштабирование объекта
    /// </summary>
    public float scale { get { return _scale; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]float _scale = default(float);

    /// <summary>
    /// токсично или нет
    /// </summary>
    public bool toxic { get { return _toxic; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]bool _toxic = default(bool);

    /// <summary>
    /// цвет для кляксы
    /// </summary>
    [MoonTypeEditor("ColorWithAlpha")] public Moon.Framework.Mathematics.Color blotColor { get { return _blotColor; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]Moon.Framework.Mathematics.Color _blotColor = default(Moon.Framework.Mathematics.Color);
  }
  /// <summary>
  /// Wraps a single blot prefab path.
  /// </summary>
  [GenerateBooster]
  public class BlotPath {
    /// <summary>
    /// префаб кокретного фиксированного объекта
    /// </summary>
    [MoonTypeEditor("VisualObjectPath")] public string blot { get { return _blot; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]string _blot = default(string);
  }
  /// <summary>
  /// Wraps a single flash prefab path.
  /// </summary>
  [GenerateBooster]
  public class SlashFlash {
    /// <summary>
    /// префаб кокретного фиксированного объекта
    /// </summary>
    [MoonTypeEditor("VisualObjectPath")] public string path { get { return _path; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]string _path = default(string);
  }
  /// <summary>
  /// Two counts per basket, both 0 until set.
  /// </summary>
  [GenerateBooster]
  public class BasketProperties {
    public int numberInGroup { get { return _numberInGroup; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]int _numberInGroup = default(int);

    public int bombsTotal { get { return _bombsTotal; } } [DebuggerBrowsable(DebuggerBrowsableState.Never)]int _bombsTotal = default(int);
  }
}
