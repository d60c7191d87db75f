/*
 * Drives a map camera that the user drags, flings with inertia and steers with a gamepad, clamped
 * to horizontal bounds, and that animates from the current level to the next one. Load reads the
 * options, computes the bounds and runs the setup chain GetLevels → FindHero → FindCurrentLevel →
 * LoadProgressItems → ApplyState, then builds the progress path. Prepare and the
 * "ScriptMessageMoveProgress" message rerun parts of that chain. Each frame Update polls the
 * gamepad and the script messages, then either samples drag velocity or applies inertia. While
 * MoveToNext runs, _startExecuting makes Update, Motion and MoveHeroOnDirection return at once,
 * and _disableScroll, set by script messages, blocks dragging, inertia and gamepad moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Script;
using Moon.Framework.Utilities;

namespace StandartBehaviors.Strongmen.CameraBehaviors
{
    public class CameraScrollerBehavior : Behavior<Camera>, IUpdateBehavior, IBehaviorSupportType, IMotionBehavior, ILoadBehavior, IBehaviorEventListener<EventDataScriptMessage>
    {
        /// <summary>
        /// Duration passed to the camera transition, the progress displayer and the hero mover;
        /// MoveToNext resets it to 1 before each transition.
        /// </summary>
        private float _statTime = 1f;
        /// <summary>
        /// True while MoveToNext is running; Update, Motion and MoveHeroOnDirection return early
        /// while it is set.
        /// </summary>
        public Boolean _startExecuting;

        /// <summary>
        /// Window position and camera position captured on touch down; each Move event offsets the
        /// camera from these two values rather than from the previous frame.
        /// </summary>
        private Vector _downPosition = Vector.Empty;
        private Vector _positionCamera = Vector.Empty;
        /// <summary>
        /// Holds at most the 10 most recent per-frame camera displacements recorded while dragging;
        /// Motion averages them on release to get the fling speed.
        /// </summary>
        private readonly Queue<Vector> _velocity = new Queue<Vector>();
        /// <summary>
        /// Clamp region for camera positions; Load gives Min and Max the same y, so the camera's y
        /// stays at its load-time value.
        /// </summary>
        private readonly Bounds _bounds = new Bounds();

        private Boolean _disableScroll;
        /// <summary>
        /// Hero animation started by the last gamepad move; further gamepad moves are ignored until
        /// it completes.
        /// </summary>
        private ScriptCommandState _moveHeroOnDirectionState;

        /// <summary>
        /// Camera position on the previous dragging frame, used to compute each displacement
        /// sample; null means no sample has been taken yet.
        /// </summary>
        private Vector? _lastPosition;
        /// <summary>
        /// Inertia added to the camera position every frame when not dragging; it decays in Update
        /// and is set by a fling or by the Android left stick.
        /// </summary>
        private float _velocityValueX;
        private float _velocityValueY;
        /// <summary>
        /// True between a Move and the following Up, switching Update from inertia to velocity
        /// sampling.
        /// </summary>
        private Boolean _move;

        private String _prevLevel;
        private String _nextLevel;

        private VisualObject _prevLevelObject;
        private VisualObject _nextLevelObject;
        private VisualObject _hero;
        private Layer _layerWithProgress;
        private float _fromProgress;
        private float _toProgress;

        /// <summary>
        /// Event from the options that is raised after the camera reaches the next level, before
        /// the hero is moved.
        /// </summary>
        private Event _compleatePath;
        private Vector[] _path;

        /// <summary>
        /// Level objects in the order given by the digits in their names (see GetLevels); both
        /// level searches rely on this order.
        /// </summary>
        private List<VisualObject> _levels = new List<VisualObject>();
        /// <summary>
        /// Static geometry items whose path projection lies between the current and next level,
        /// sorted by that projection and handed to ProgressDisplayer.
        /// </summary>
        private List<ProgressItem> _progressObjects = new List<ProgressItem>();

        /// <summary>
        /// Last completed level (or the next level when none is completed) and the first level that
        /// is not completed, both set by FindCurrentLevel.
        /// </summary>
        private VisualObject _currenLevel;
        private VisualObject _actualNextLevel;

        private CameraScrollerBehaviorOptions _options;
        private CameraScrollerBehaviorState _state;

        private ISoundSource _soundSource;
        /// <summary>
        /// World-space points of all splines in the progress layer, concatenated in spline-name
        /// order; null until Load has built it.
        /// </summary>
        private Vector[] _pathSpline;
        private SplineGeometry _pathSplineGeometry;

        public CameraScrollerBehavior()
        {

        }

        /// <summary>
        /// Reruns the setup chain in dependency order: levels before the current-level search, the
        /// current and next level before the progress percentages, and the current level before
        /// ApplyState places the camera and hero.
        /// </summary>
        public void Prepare()
        {
            GetLevels();
            FindHero();
            FindCurrentLevel();
            LoadProgressItems();
            ApplyState();
            
        }

        /// <summary>
        /// Starts an eased move of the camera to the clamped target and registers it as an update
        /// object; the method is async void, so callers do not wait for it to finish.
        /// </summary>
        public async void MoveToPosition(Vector pos)
        {
            var state = new EaseTransformer(Sender, TestPosition(pos), new Vector(2f, 2f, 2f), _statTime);
            Scene.AddUpdateObject(state);
            await state.State;
        }


        /// <summary>
        /// Moves the camera from the current level to the next one, reveals progress and moves the
        /// hero; nothing happens when both levels are the same object.
        /// </summary>
        public async void MoveToNext()
        {
            _startExecuting = true;
            _statTime = 1f;

            
            if (_currenLevel != _actualNextLevel)
            {
                _soundSource.Play(true);
                // The camera first snaps to the current level so that the animation always starts
                // from there, whatever position a drag left it in.
                ApplyPosition(_currenLevel.AbsolutePosition, false);
                // ProgressDisplayer gets the sorted items collected by LoadProgressItems, so
                // LoadProgressItems must run before this method.
                Scene.AddUpdateObject(new ProgressDisplayer(Scene, _progressObjects, _statTime));
                Sender.TranslateAnimation.SetTranslate(TestPosition(_actualNextLevel.AbsolutePosition), _statTime);
                await Sender.TranslateAnimation.StartAsync();
                _soundSource.Stop();

                if (_statTime > 0f)
                {
                    if (_compleatePath != null)
                    { 
                        await _compleatePath.Rise(Scene);
                    }

                    if (_hero != null && _pathSplineGeometry != null)
                    {
                        // The hero travels along the path spline from the current level's
                        // projection percent to the next level's.
                        var moveHeroState = new HeroMover(_hero, _pathSplineGeometry, _fromProgress, _toProgress, _statTime);
                        Scene.AddUpdateObject(moveHeroState);
                    }
                }

                // The true flag stores the final camera position as "last_camera_position".
                ApplyPosition(_actualNextLevel.AbsolutePosition, true);

                // Once "last_opened_level" names the next level, a later FindCurrentLevel treats
                // that level as current, so the transition is not played again.
                Package.SetVariable("last_opened_level", _actualNextLevel.Name);
                Package.SaveVariables();
            }
            _startExecuting = false;
        }

        /// <summary>
        /// Picks a neighbouring level in gamepad direction d and animates both the hero and the
        /// camera to it. A ray 1000 units long is cast from the hero along d, and a candidate
        /// qualifies when this ray crosses the segment from one of its road lines to the level.
        /// Among qualifying candidates, the one whose road start is nearest the hero wins.
        /// </summary>
        public void MoveHeroOnDirection(Vector d)
        {
            if (_disableScroll)
            { 
                return;
            }

            if (_startExecuting)
            {
                return;
            }

            if (_moveHeroOnDirectionState != null && !_moveHeroOnDirectionState.IsCompleted)
            {
                return;
            }

            // Throws if no hero object was found by FindHero.
            var heroPos = _hero.AbsolutePosition;
            var e = new Edge(heroPos, heroPos + d * 1000f);

            // Best distance so far; the two loops below share it with finded, so the second loop
            // only replaces a candidate that is closer.
            var l = 1e10f;
            VisualObject finded = null;

            // Index of the first level within 10 units of the hero; it stays 0 when the hero
            // stands on no level.
            var heroLevelIndex = 0;
            for (var i = 0; i < _levels.Count; i++)
            {
                var lp = _levels[i].AbsolutePosition;
                if (Vector.Equal(heroPos, lp, 10f))
                {
                    heroLevelIndex = i;
                    break;
                }
            }

            // f gates each loop: after a level that is not completed is checked, every later level
            // is skipped, so the candidates reach up to the first uncompleted level and no
            // further.
            var f = true;
            // Checks only the levels just before and after the hero's level, along with the hero's
            // level itself, which the distance check then skips.
            for (var i = heroLevelIndex - 1; i <= heroLevelIndex + 1; i++)
            {
                if (i >= 0)
                {
                    if (i < _levels.Count)
                    {
                        var item = _levels[i];
                        if (f)
                        {
                            f = IsLevelCompleate(item);
                            var lp = item.AbsolutePosition;
                            if (!Vector.Equal(heroPos, lp, 10f))
                            {
                                if (!IsLevelLocked(item))
                                {
                                    // Levels within 90 degrees of d count as ahead and are tested
                                    // directly against their roads.
                                    if (MathF.Abs(Vector.GetAngleXY(d, lp - heroPos)) <= MathF.PIOver2)
                                    {
                                        // Road lines are found through GetFilteredAncestors with
                                        // Tag.Road; the filter drops any item whose name equals
                                        // the option's level variable name.
                                        Func<Item, Boolean> c = (o) => o.Name != _options.LocalVariableLevelName;
                                        var roadList = item.GetFilteredAncestors<Line>(c, Tag.Road, true, true);
                                        var roads = roadList.ToArray();

                                        var loc = item.AbsolutePosition;
                                        foreach(var road in roads)
                                        {
                                            var roadPos = road.AbsolutePosition;
                                            var edge = new Edge(roadPos, loc);
                                            if(e.IsIntersectsEdge(edge))
                                            {
                                                var dist = (roadPos - heroPos).GetLength();
                                                if (dist < l)
                                                {
                                                    finded = item;
                                                    l = dist;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For a level behind d, the ray must first cross the
                                        // hero-to-level segment shifted 10 units forward or
                                        // backward along d; only then are its roads tested.
                                        var a = new Edge(heroPos + d * 10, lp + d * 10);
                                        var b = new Edge(heroPos - d * 10, lp - d * 10);
                                        if (e.IsIntersectsEdge(a) ||
                                            e.IsIntersectsEdge(b))
                                        {
                                            Func<Item, Boolean> c = (o) => o.Name != _options.LocalVariableLevelName;
                                            var roadList = item.GetFilteredAncestors<Line>(c, Tag.Road, true, true);
                                            var roads = roadList.ToArray();

                                            var loc = item.AbsolutePosition;
                                            foreach (var road in roads)
                                            {
                                                var roadPos = road.AbsolutePosition;
                                                var edge = new Edge(roadPos, loc);
                                                if (e.IsIntersectsEdge(edge))
                                                {
                                                    var dist = (roadPos - heroPos).GetLength();

                                                    if (dist < l)
                                                    {
                                                        finded = item;
                                                        l = dist;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }


            // The second pass runs over every level in order with the same rules, but only for
            // levels within 100 units of the hero, so that nearby levels that are not neighbours
            // in the sorted order can still be reached.
            f = true;
            foreach (var item in _levels)
            {
                if (f)
                {
                    f = IsLevelCompleate(item);
                    var lp = item.AbsolutePosition;
                    if (!Vector.Equal(heroPos, lp, 10f))
                    {
                        if (!IsLevelLocked(item))
                        {
                            var dist = (lp - heroPos).GetLength();
                            // continue skips this level but keeps f as set above, so the next
                            // level is still checked.
                            if (dist > 100f)
                            {
                                continue;
                            }

                            if (MathF.Abs(Vector.GetAngleXY(d, lp - heroPos)) <= MathF.PIOver2)
                            {
                                Func<Item, Boolean> c = (o) => o.Name != _options.LocalVariableLevelName;
                                var roadList = item.GetFilteredAncestors<Line>(c, Tag.Road, true, true);
                                var roads = roadList.ToArray();

                                var loc = item.AbsolutePosition;
                                foreach (var road in roads)
                                {
                                    var roadPos = road.AbsolutePosition;
                                    var edge = new Edge(roadPos, loc);
                                    if (e.IsIntersectsEdge(edge))
                                    {
                                        dist = (roadPos - heroPos).GetLength();
                                        if (dist < l)
                                        {
                                            finded = item;
                                            l = dist;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                var a = new Edge(heroPos + d * 10, lp + d * 10);
                                var b = new Edge(heroPos - d * 10, lp - d * 10);
                                if (e.IsIntersectsEdge(a) ||
                                    e.IsIntersectsEdge(b))
                                {
                                    Func<Item, Boolean> c = (o) => o.Name != _options.LocalVariableLevelName;
                                    var roadList = item.GetFilteredAncestors<Line>(c, Tag.Road, true, true);
                                    var roads = roadList.ToArray();

                                    var loc = item.AbsolutePosition;
                                    foreach (var road in roads)
                                    {
                                        var roadPos = road.AbsolutePosition;
                                        var edge = new Edge(roadPos, loc);
                                        if (e.IsIntersectsEdge(edge))
                                        {
                                            dist = (roadPos - heroPos).GetLength();

                                            if (dist < l)
                                            {
                                                finded = item;
                                                l = dist;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (finded != null)
            {
                // The selection event carries the chosen level's name under "LevelName".
                _options.GamepadSelectionChanged?.Rise(Sender, new Dictionary<String, Object>() { ["LevelName"] = finded.Name });

                var findPos = finded.AbsolutePosition;
                // The hero keeps its own z, and both the hero and camera animations last 0.4
                // seconds.
                _hero.TranslateAnimation.SetTranslate(new Vector(findPos.x, findPos.y, _hero.AbsolutePosition.z), 0.4f);
                _moveHeroOnDirectionState = _hero.TranslateAnimation.StartAsync();

                var testedPos = TestPosition(findPos);
                Sender.TranslateAnimation.SetTranslate(testedPos, 0.4f);
                Sender.TranslateAnimation.StartAsync();
            }
        }

        /// <summary>
        /// Reads the gamepad on the Android edition only. The left stick X sets horizontal inertia
        /// (full deflection gives 25 per frame) and overwrites any fling speed on every call.
        /// </summary>
        public void UpdateGamepad(IGamepad gamepad)
        {
            if (Settings.Default.Edition == Edition.Android)
            { 
                var nonInvertRx = gamepad.GetAxis(GamepadAxis.X) ;
                _velocityValueX = nonInvertRx * 25f;

                var gVector = new Vector(gamepad.GetAxis(GamepadAxis.RightThumbX), gamepad.GetAxis(GamepadAxis.RightThumbY));
                // A right stick pushed past 0.5 of its range takes priority, and the D-pad is not
                // read on that frame.
                if (gVector.GetLength() > 0.5f)
                {
                    MoveHeroOnDirection(gVector);
                    return;
                }

                gVector = Vector.Empty;

                // The D-pad builds a unit-axis vector. Left plus Up gives (-1,-1) with a length of
                // about 1.41, which passes the 0.5 test, while opposite keys cancel to zero and
                // trigger nothing.
                if (gamepad.IsKeyPressed(GamepadKeys.DPadLeft)) gVector -= Vector.AxisX;
                if (gamepad.IsKeyPressed(GamepadKeys.DPadRight)) gVector += Vector.AxisX;
                if (gamepad.IsKeyPressed(GamepadKeys.DPadUp)) gVector -= Vector.AxisY;
                if (gamepad.IsKeyPressed(GamepadKeys.DPadDown)) gVector += Vector.AxisY;

                if (gVector.GetLength() > 0.5f)
                {
                    MoveHeroOnDirection(gVector);
                }
            }
        }

        /// <summary>
        /// Per-frame loop that blocks during a transition, handles gamepad input and one pending
        /// script message, and then either records drag velocity or applies inertia.
        /// </summary>
        public void Update(UpdateArgs e)
        {
            if (_startExecuting)
            {
                return;
            }

            var gamepad = PlatformFacade.Gamepad;
            if (gamepad != null)
            {
                UpdateGamepad(gamepad);
            }

            // Each message name is compared here by exact string; unknown messages are ignored.
            var data = Scene.BehaviorEventsManager.ListenEvent<EventDataScriptMessage>(this);
            if (data != null)
            {
                if (data.Message == "ScriptMessageMoveCameraToItem")
                {
                    if (data.EventParameters != null)
                    {
                        // The target object's name is the first string among the event parameters,
                        // and an empty name or an unknown object leaves the camera where it is.
                        var objectName = data.EventParameters.OfType<String>().FirstOrDefault();
                        if (!String.IsNullOrEmpty(objectName))
                        {
                            var item = Scene.FindObjectByName(objectName);
                            if (item != null)
                            {
                                MoveToPosition(item.AbsolutePosition);
                            }
                        }
                    }

                }
                else
                {
                    if (data.Message == "ScriptMessageMoveProgress")
                    {
                        // Current level and progress items are recomputed before the transition;
                        // MoveToNext is async void and is not awaited here.
                        FindCurrentLevel();
                        LoadProgressItems();
                        MoveToNext();
                    }
                    else
                    {
                        if (data.Message == "ScriptMessageDisableCameraScroll")
                        {
                            _disableScroll = true;
                        }
                        else
                        {
                            if (data.Message == "ScriptMessageEnableCameraScroll")
                            {
                                _disableScroll = false;
                            }
                        }
                    }
                }
            }

            if (_move)
            {
                var p = Sender.AbsolutePosition;
                if (_lastPosition.HasValue)
                {
                    var diff = p - _lastPosition.Value;
                    _velocity.Enqueue(diff);

                    // Trims the queue to the 10 newest samples, so the fling speed reflects
                    // roughly the last 10 frames of the drag.
                    while (_velocity.Count > 10)
                    {
                        _velocity.Dequeue();
                    }
                }
                _lastPosition = p;
            }
            else
            {
                if (!_disableScroll)
                {
                    var availiableV = _velocityValueX;
                    var availiableY = _velocityValueY;

                    // Inertia stops applying once the speed length drops to 0.01 or below.
                    if (MathF.Sqrt(availiableV * availiableV + availiableY * availiableY) > 0.01f)
                    {
                        var v = new Vector(availiableV, availiableY);
                        var p = Sender.AbsolutePosition + v;

                        ApplyPosition(p, false);

                        // b is the absolute unit direction scaled by 2 × e.Time, so v=(10,0) at
                        // e.Time 0.016 gives b=(0.032,0); subtracting b*v shrinks the velocity a
                        // little each frame, in step with frame time.
                        var b = Vector.Abs(v.Normalize() * 2f * e.Time);
                        v -= b * v;

                        _velocityValueX = v.x;
                        _velocityValueY = v.y;
                    }
                    // Clearing the last position makes the next drag start sampling afresh.
                    _lastPosition = null;
                }
            }
        }

        /// <summary>
        /// Limits this behavior to Camera objects.
        /// </summary>
        public bool SupportType(Type type)
        {
            return type == typeof(Camera);
        }

        /// <summary>
        /// Clamps x into the bounds; with bounds from 400 to 2600, 100 becomes 400 and 3000 becomes
        /// 2600.
        /// </summary>
        private float TestBoundsX(float x)
        {
            if (x < _bounds.Min.x)
            {
                x = _bounds.Min.x;
            }
            if (x > _bounds.Max.x)
            {
                x = _bounds.Max.x;
            }
            return x;
        }

        private float TestBoundsY(float y)
        {
            if (y < _bounds.Min.y)
            {
                y = _bounds.Min.y;
            }
            if (y > _bounds.Max.y)
            {
                y = _bounds.Max.y;
            }
            return y;
        }

        /// <summary>
        /// Returns a copy of newPos with z replaced by the camera's current z and with x and y
        /// clamped to the bounds; since the bounds' y range is a single value, y always comes back
        /// as that value.
        /// </summary>
        private Vector TestPosition(Vector newPos)
        {
            newPos.Z = Sender.AbsolutePosition.Z;
            if (newPos.x < _bounds.Min.x)
            {
                newPos.x = _bounds.Min.x;
            }
            if (newPos.x > _bounds.Max.x)
            {
                newPos.x = _bounds.Max.x;
            }
            if (newPos.y < _bounds.Min.y)
            {
                newPos.y = _bounds.Min.y;
            }
            if (newPos.y >  _bounds.Max.y)
            {
                newPos.y = _bounds.Max.y;
            }
            return newPos;
        }

        /// <summary>
        /// A level is locked when any of its variables named by LocalVariableLevelLocked reads
        /// "true", ignoring case; a missing or null variable means it is unlocked.
        /// </summary>
        private Boolean IsLevelLocked(VisualObject level)
        {
            var compleateVariables = level.Components.OfType<EntityVariable>().Where(c => c.Name == _options.LocalVariableLevelLocked).ToArray();
            foreach (var compleateVariable in compleateVariables)
            {
                var value = level.GetVariable(compleateVariable.Name);
                if (value != null)
                {
                    if (value.ToString().ToLower() == "true")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Completion is stored package-wide rather than on the level: the value of the level's
        /// name variable is appended to "level_compleate_", and that package variable must read
        /// "true", ignoring case.
        /// </summary>
        private Boolean IsLevelCompleate(VisualObject level)
        {
            var compleateVariables = level.Components.OfType<EntityVariable>().Where(c=>c.Name == _options.LocalVariableLevelName).ToArray();
            foreach (var compleateVariable in compleateVariables)
            { 
                var value = compleateVariable.Value;
                var levelCompleateVariable = Package.GetVariable("level_compleate_" + value);
                if (levelCompleateVariable != null)
                {
                    if (levelCompleateVariable.ToString().ToLower() == "true")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Every direct camera placement goes through this clamp; with save set, the clamped
        /// position is also persisted.
        /// </summary>
        private void ApplyPosition(Vector newPos, Boolean save = false)
        {
            Sender.AbsolutePosition = TestPosition(newPos);
            if (save)
            {
                Package.SetVariable("last_camera_position", Sender.AbsolutePosition);
                Package.SaveVariables();
            }
        }

        /// <summary>
        /// Handles pointer drags: Down records the start, Move places the camera, and Up turns the
        /// averaged drag speed into inertia. Disabling scroll also clears _move, so Update stops
        /// sampling.
        /// </summary>
        public void Motion(MotionArgs e)
        {
            if (_startExecuting)
            {
                return;
            }

            if (_disableScroll)
            { 
                _move = false;
                return;
            }

            switch (e.MotionInfo.Type)
            {
                case MotionType.Down:
                    _downPosition = e.MotionInfo.PositionWindow;
                    _positionCamera = Sender.AbsolutePosition;

                    // A new touch cancels any inertia in progress.
                    _velocity.Clear();
                    _velocityValueX = 0;
                    _velocityValueY = 0;
                    _lastPosition = null;
                    break;
                case MotionType.Move:
                    // The drag offset is measured from the down point, so errors do not add up; y
                    // is negated and z zeroed, and the camera moves opposite to the offset so the
                    // content follows the pointer.
                    var mdiff = e.MotionInfo.PositionWindow - _downPosition;
                    mdiff.Y = -mdiff.Y;
                    mdiff.Z = 0;
                    var mv = _positionCamera - mdiff;

                    ApplyPosition(mv, false);

                    // Marks the event handled only after 10 units of drag, so short taps still
                    // reach other handlers.
                    if (mdiff.GetLength() > 10f)
                    { 
                        e.Handled = true;
                    }

                    _move = true;
                    break;
                case MotionType.Up:
                    var udiff = e.MotionInfo.PositionWindow - _downPosition;
                    udiff.Y = -udiff.Y;
                    udiff.Z = 0;

                    // On release the threshold is 30 units, so a drag shorter than that still
                    // passes the Up on to other handlers.
                    if (udiff.GetLength() > 30f)
                    {
                        e.Handled = true;
                    }

                    _move = false;
                    var speed = Vector.Empty;
                    foreach (var v in _velocity)
                    {
                        speed += v;
                    }

                    // The fling speed is the mean of the samples, so samples (3,0) and (5,0) give
                    // (4,0) per frame; with no samples the speed stays zero.
                    if (_velocity.Count > 0)
                    {
                        speed /= _velocity.Count;
                    }

                    _velocityValueX = speed.x;
                    _velocityValueY = speed.y;

                    _velocity.Clear();
                    _lastPosition = null;
                    break;
            }
        }

        /// <summary>
        /// Returns the first level whose name-variable value equals sceneName, or null when there
        /// is none.
        /// </summary>
        public VisualObject FindLevel(String sceneName)
        {
            return _levels.FirstOrDefault(l=> { return l.Components.OfType<EntityVariable>().ToArray().Where(c => c.Name == _options.LocalVariableLevelName).Any(v => v.Value == sceneName); });
        }

        /// <summary>
        /// Collects every visual object that has a variable named LocalVariableLevelName, then
        /// sorts the objects by the number formed from all the digits in their names.
        /// </summary>
        public void GetLevels()
        {
            _levels.Clear();
            Scene.Foreach((o) => {
                var visualObject = o as VisualObject;
                if (visualObject == null)
                {
                    return;
                }

                var compleateVariables = visualObject.Components.OfType<EntityVariable>().Where(c => c.Name == _options.LocalVariableLevelName).ToArray(); ;
                if (compleateVariables.Length != 0)
                {
                    _levels.Add(visualObject);
                }
            });

            _levels = _levels.OrderBy(l=> 
            {
                // Walks the name backwards and prepends each digit, so the digits keep their
                // order: "a1b2" gives "12" and then 12. A name without digits sorts as 0, and
                // because OrderBy is stable, ties keep their scene order.
                var num = "0";
                for (var i = l.Name.Length - 1; i >= 0; i--)
                {
                    var c = l.Name[i];
                    if (c == '0' || 
                        c == '1' ||
                        c == '2' ||
                        c == '3' ||
                        c == '4' ||
                        c == '5' ||
                        c == '6' ||
                        c == '7' ||
                        c == '8' ||
                        c == '9')
                    {
                        num = c + num;
                    }
                }
                return int.Parse(num);
            }).ToList();
        }

        /// <summary>
        /// Centers the camera on the current level within the bounds and puts the hero exactly on
        /// it, notifying listeners of the change; when no current level is set, nothing moves.
        /// </summary>
        public void ApplyState()
        {
            if (_currenLevel != null)
            {
                var pos = _currenLevel.AbsolutePosition;
                Sender.PositionX = TestBoundsX(pos.x);
                Sender.PositionY = TestBoundsY(pos.y);

                if (_hero != null)
                {
                    _hero.PositionX = pos.x;
                    _hero.PositionY = pos.y;
                    _hero.RiseChanged();
                }
            }
        }

        public void FindHero()
        {
            _hero = Scene.FindObjectByName(_options.HeroObjectName);
        }

        /// <summary>
        /// Walks the sorted levels and stops at the first locked one. For example, if L1 and L2 are
        /// completed, L3 is not and L4 follows, the current level is L2 and the next level is L3.
        /// When every visited level is completed, both end up as the last unlocked level. Fields
        /// left unassigned by the loop keep their earlier values.
        /// </summary>
        public void FindCurrentLevel()
        {
            foreach (var level in _levels)
            {
                if (IsLevelLocked(level))
                { 
                    break;
                }

                _actualNextLevel = level;
                if (!IsLevelCompleate(level))
                {
                    break;
                }
                _currenLevel = level;
            }

            if (_actualNextLevel == null)
            {
                return;
            }

            // When the first level is not yet completed, the current level falls back to the next
            // one.
            if (_currenLevel == null)
            {
                _currenLevel = _actualNextLevel;
            }

            var varLastOpenedLevel = Package.GetVariable("last_opened_level");
            // A saved "last_opened_level" equal to the next level's name means the transition
            // already ran, so current and next become the same object and MoveToNext will skip it.
            if (varLastOpenedLevel is String && (String)varLastOpenedLevel == _actualNextLevel.Name)
            {
                _currenLevel = _actualNextLevel;
            }
        }

        /// <summary>
        /// Requires the progress layer, the path points and the scene's static data; otherwise it
        /// changes nothing. Each static item is placed on the path by the projection percent of its
        /// bounds' center.
        /// </summary>
        public void LoadProgressItems()
        {
            _layerWithProgress = Scene.FindLayerByPath(_options.LayerWithProgress);
            if (_layerWithProgress != null)
            {
                if (_pathSpline != null)
                {
                    var staticData = Scene.GetStaticData();
                    if (staticData != null)
                    {
                        var progressPath = _pathSpline;

                        _fromProgress = 0;
                        _toProgress = 0;

                        if (_currenLevel != null)
                        {
                            _fromProgress = PolylineHelper.GetProjectionPercent(progressPath, _currenLevel.AbsolutePosition);
                        }

                        if (_actualNextLevel != null)
                        {
                            _toProgress = PolylineHelper.GetProjectionPercent(progressPath, _actualNextLevel.AbsolutePosition);
                        }

                        var mc = Services.Locate<MoonContext>();

                        foreach (var layer in staticData)
                        {
                            foreach (var item in layer.Items)
                            {
                                var percnet = PolylineHelper.GetProjectionPercent(progressPath, item.Bounds.GetCenter());
                                // Geometry at or before the current level's projection stays fully
                                // opaque, and everything else gets alpha 0.
                                var a = percnet <= _fromProgress ? (Byte)255 : (Byte)0;

                                for (var i = 0; i < item.RenderVertices.Length; i++)
                                {
                                    var c = new Color(item.RenderVertices[i].Color);
                                    item.RenderVertices[i].Color = new Color(c, a).Value;
                                    // The item is queued for a geometry update once per vertex.
                                    mc.GraphicsManager.GeometryTree.QueueUpdate(item);
                                }

                                // Items between the current and next projections, inclusive,
                                // become the ones revealed during the transition.
                                if (percnet >= _fromProgress && percnet <= _toProgress)
                                {
                                    _progressObjects.Add(new ProgressItem()
                                    {
                                        Item = item,
                                        Value = percnet
                                    });
                                }
                            }
                        }

                        _progressObjects = _progressObjects.OrderBy(o => o.Value).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Initialization entry point; the options fall back to defaults when the camera has none
        /// of the right type.
        /// </summary>
        public void Load(LoadArgs e)
        {
            _options = Sender.BehaviorOptions as CameraScrollerBehaviorOptions ?? new CameraScrollerBehaviorOptions();
            _soundSource = SoundSourceFactory.CreateSoundSource(_options.SoundSourcePath);
            _compleatePath = _options.CompleatePath;
            // x is limited so the view's half width stays inside the camera's scene range: MinX 0,
            // MaxX 3000 and width 800 give 400 to 2600. y is fixed at the current camera y.
            _bounds.Min = new Vector(Scene.Camera.MinX + Sender.Width / 2, Sender.AbsolutePosition.Y);
            _bounds.Max = new Vector(Scene.Camera.MaxX - Sender.Width / 2, Sender.AbsolutePosition.Y);

            GetLevels();
            FindHero();
            FindCurrentLevel();
            // This runs before the path points are built below, so on this first pass it leaves
            // the geometry and the progress items untouched; Prepare or ScriptMessageMoveProgress
            // run it again later.
            LoadProgressItems();
            ApplyState();

            Scene.BehaviorEventsManager.AddEventListener(this);

            var pathLayer = Scene.FindLayerByPath(_options.LayerWithProgress);
            if (pathLayer != null)
            {
                // Splines are ordered by name and their points are moved into world space before
                // being joined, so the name order sets the direction of the progress path.
                var pathSplines = pathLayer.Objects.OfType<Spline>().OrderBy(s => s.Name);
                var points = new List<Vector>();

                foreach (var pathSpline in pathSplines)
                {
                    points.AddRange(pathSpline.GetFullTransform(true).TransformVectors(pathSpline.SplinePoints.GetVertexes()));
                }

                _pathSpline = points.ToArray();
                _pathSplineGeometry = new SplineGeometry(points, 0);
            }
            
        }

        /// <summary>
        /// Only "ScriptMessagePrepareProgress" is handled through this callback; the other script
        /// messages are read by polling in Update.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataScriptMessage> data)
        {
            if (data.Data.Message == "ScriptMessagePrepareProgress")
            {
                Prepare();
            }
        }
    }
}
