/*
 * Settings that CarouselNavigation reads through Options. radius and zAxisFactor shape the ellipse
 * in GameSectionKit.SetPosition, angleOffset spaces the sections and half of it is the drag
 * threshold, beginningOffsetAngle sets the first angle, emblemInitScale the starting emblem scale,
 * and titleX and titleY the title holder position. Each value is a read-only property over a
 * private field that starts at 0. The section list lives in a ListImplementation and is exposed
 * through gameSectons, Count and GetProperty.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using Moon.Framework.Objects.Models.Events;

namespace WorldOfQualevia.Menu {
  [GenerateBooster]
  public class CarouselNavigationShared: BehaviorOptions, IDynamicProperties {
    public float zAxisFactor { get { return _zAxisFactor; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _zAxisFactor = default(float);

    public float radius { get { return _radius; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _radius = default(float);

    public float emblemInitScale { get { return _emblemInitScale; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _emblemInitScale = default(float);

    public float beginningOffsetAngle { get { return _beginningOffsetAngle; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _beginningOffsetAngle = default(float);

    public float angleOffset { get { return _angleOffset; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _angleOffset = default(float);

    /// <summary>
    /// Load walks gameSectons in order and reads each entry's emblem, background, title and TOD.
    /// </summary>
    readonly ListImplementation<GameSection> gameSectonsList = new ListImplementation<GameSection>();
    [MoonBrowsable(false)]
    public GameSection[] gameSectons => gameSectonsList.ListItems;
    [MoonBrowsable(false)]
    public int Count => gameSectonsList.Count;
    
    public IDynamicProperty GetProperty(int index) {
      return gameSectonsList.GetProperty(index);
    }

public float titleX { get { return _titleX; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _titleX = default(float);

public float titleY { get { return _titleY; } } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]float _titleY = default(float);  }
}
