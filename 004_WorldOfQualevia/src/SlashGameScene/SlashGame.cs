/*
 * Runs a slicing game: objects launch from below the stage in groups, fly on ballistic paths, and
 * are cut when an active touch trail crosses one of their halves. Load builds the objects and the
 * queue of sets, but nothing flies until NextSet is called. From then on, Update drives FlyUp each
 * frame, which matches touches to pooled trails, cuts objects and moves everything in flight. Once
 * all objects have dropped out, FlyUp restores them and calls NextSet again. Cutting a toxic
 * object counts a fatal error; three of them, or running out of sets, ends the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.Trail;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using Moon.Framework.Utilities;

namespace WorldOfQualevia.SlashGameScene
{
    public class SlashGame : Behavior<GameScene, SlashGameShared>, ILoadBehavior, IUpdateBehavior, IMotionBehavior
    {
        GameScene gameScene;
        public FatalErrorManager FEM;
        List<FlyObject> FlyObjectsList = new List<FlyObject>();
        /// <summary>
        /// Objects currently moving. CutOff removes a cut object and adds its two halves, and FlyUp
        /// moves only what is in this list.
        /// </summary>
        private List<FlyObject> InFly;
        /// <summary>
        /// One entry per basket, each holding five groups of objects to launch together; NextSet
        /// consumes it from the front.
        /// </summary>
        List<List<List<FlyObject>>> listOfSets = new List<List<List<FlyObject>>>();
        List<List<FlyObject>> currentQuintuple;
        List<FlyObject> LastSet;
        List<Prefab> Blots = new List<Prefab>();
        /// <summary>
        /// tempBlots and tempSlashFlash are per-launch copies refilled in NextSet. Every cut takes
        /// the first slash flash, and only non-toxic cuts take a blot.
        /// </summary>
        List<Prefab> tempBlots;
        List<Prefab> SlashFlash = new List<Prefab>();
        List<Prefab> tempSlashFlash;
        List<Vector2> positionsX = new List<Vector2>();
        Dictionary<object, TrailContainer> _trails = new Dictionary<object, TrailContainer>();

        ParticlesEmitter bombExplosion;

        float stageMinX, stageMaxX, G;
        bool flyEnable;

        int score, fatalErrors;

        MotionTrail[] _allTrails;

        /// <summary>
        /// Trails from every MotionTrail in the scene that are not bound to a touch; its size caps
        /// how many touches draw trails at once.
        /// </summary>
        Queue<Trail> _trailsPool;

        public void Load(LoadArgs e)
        {
            gameScene = Scene as GameScene;
            FEM = gameScene.Gui.FindBehaviors<FatalErrorManager>().ToList().FirstOrDefault();
            score = 0;
            fatalErrors = 0;

            _allTrails = Scene.FindBehaviors<MotionTrail>().ToArray();
            _trailsPool = new Queue<Trail>(_allTrails.Select(t => t.GetTrail()));

            stageMaxX = gameScene.FindObjectByPath(Options.rightSideMarker).AbsolutePosition.x;
            stageMinX = gameScene.FindObjectByPath(Options.leftSideMarker).AbsolutePosition.x;
            bombExplosion = gameScene.FindObjectByPath(Options.bombExplosion) as ParticlesEmitter;
            G = Options.accelerationG;
            // Paths that do not resolve are skipped. Each resolved object needs children named
            // half0 and half1, whose positions are stored as both their launch origin and their
            // home.
            foreach (XItem i in Options.FlyingObjects.Objects)
            {
                var p = gameScene.FindObjectByPath(i.path);
                if (p != null)
                {
                    p.ScaleX = i.scale;
                    p.ScaleY = i.scale;
                    var h0 = p.FindObjectByName("half0");
                    var h1 = p.FindObjectByName("half1");
                    FlyObjectsList.Add(new FlyObject
                    {
                        item = p,
                        half0 = new FlyObject
                        {
                            item = h0,
                            X = h0.PositionX,
                            Y = h0.PositionY,
                            homeX = h0.PositionX,
                            homeY = h0.PositionY,
                            homeZ = h0.PositionZ
                        },
                        half1 = new FlyObject
                        {
                            item = h1,
                            X = h1.PositionX,
                            Y = h1.PositionY,
                            homeX = h1.PositionX,
                            homeY = h1.PositionY,
                            homeZ = h1.PositionZ
                        },
                        scale = i.scale,
                        homeX = p.PositionX,
                        homeY = p.PositionY,
                        homeZ = p.PositionZ,
                        velocityX = 0f,
                        velocityY = 0f,
                        accelerationY = 0f,
                        toxic = i.toxic,
                        color = i.blotColor,
                        damaged = false
                    });
                }           
                foreach (BlotPath j in Options.BlotsList.Blots)
                {
                    var b = gameScene.FindObjectByPath(j.blot) as Prefab;
                    if (b != null)
                    {
                        Blots.Add(b);
                    }
                }
                foreach (SlashFlash g in Options.SlashFlashList.SFFList)
                {
                    var sf = gameScene.FindObjectByPath(g.path) as Prefab;
                    if (sf != null)
                    {
                        SlashFlash.Add(sf);
                    }
                }
            }
            // Takes the first basket as the current one; listOfSets must hold at least one basket
            // here, since index 0 is read directly.
            ConfigureSets();
            currentQuintuple = new List<List<FlyObject>>(listOfSets[0]);
            listOfSets.RemoveAt(0);
        }

        public void Update(UpdateArgs e)
        {
            if (flyEnable)
            {
                try
                {
                    FlyUp(e.Time);

                    foreach (var t in _allTrails)
                    {
                        t.GetTrail().Update(e.Time);
                        t.UpdateMesh();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and dropped, so the next frame runs FlyUp again
                    // instead of the error leaving Update.
                    Log.Instance.Exception(ex);
                }
            }
        }

        public void Motion(MotionArgs e)
        {
        }

        /// <summary>
        /// Builds five groups of numberInGroup objects for each basket. The toxic object goes into
        /// the first bombsTotal groups, and the rest are filled from a shuffled non-toxic pool.
        /// Example: numberInGroup 3 and bombsTotal 2 give two groups of the bomb plus two others
        /// and three groups of three others, in shuffled order.
        /// </summary>
        void ConfigureSets()
        {
            listOfSets.Clear();
            FlyObject bomb = FlyObjectsList.Find(x => x.toxic);
            FlyObject next;
            List<FlyObject> pool;
            int basketsCount = Options.IndexOfBaskets.BPList.Count();
            for (int b = 0; b < basketsCount; b++)
            {
                BasketProperties basket = Options.IndexOfBaskets.BPList[b];
                var quintuple = new List<List<FlyObject>>();
                int numberInGroup = basket.numberInGroup;
                int bombsLeft = basket.bombsTotal;
                pool = RandomList(FlyObjectsList);
                // Remove drops only the first toxic match, the same object that serves as the
                // bomb.
                pool.Remove(pool.Find(x => x.toxic));
                for (int g = 0; g < 5; g++)
                {
                    var group = new List<FlyObject>();
                    GetStartPositions(numberInGroup);
                    if (bombsLeft > 0)
                    {
                        group.Add(bomb);
                        bombsLeft--;
                    }
                    while (group.Count < numberInGroup)
                    {
                        if (pool.Count == 0)
                        {
                            pool = RandomList(FlyObjectsList);
                            pool.Remove(pool.Find(x => x.toxic));
                            // OrderBy is stable and sorts false before true, so objects not yet in
                            // this group come first, and repeats happen only when the pool runs
                            // short.
                            pool = pool.OrderBy(x => group.Contains(x)).ToList();
                        }
                        next = pool[0];
                        pool.RemoveAt(0);
                        group.Add(next);
                    }
                    quintuple.Add(group.Count > 1 ? RandomList(group) : group);
                }
                listOfSets.Add(RandomList(quintuple));
            }
        }

        /// <summary>
        /// Launches the next group or ends the game. The fatal-error count is checked only here,
        /// between groups, so a group already in the air keeps flying after the third error.
        /// </summary>
        public void NextSet()
        {
            if (fatalErrors == 3)
            {
                GameEnd();
            }
            else
            {
                // When the basket's five groups are used up, portionEnd fires and the next basket
                // is loaded; with none left, the game ends instead.
                if (currentQuintuple.Count == 0)
                {
                    Options.portionEnd.Rise(gameScene);
                    Log.Instance.Message("PORTION END!");
                    if (listOfSets.Count == 0)
                    {
                        GameEnd();
                        return;
                    }
                    currentQuintuple = new List<List<FlyObject>>(listOfSets[0]);
                    listOfSets.RemoveAt(0);
                }
                Random r = new Random();
                InFly = new List<FlyObject>(currentQuintuple[0]);
                currentQuintuple.RemoveAt(0);
                int count = InFly.Count;
                // This is the X position of the stage centre.
                float middle = 0.5f * (stageMaxX + stageMinX);
                GetStartPositions(count);
                int k = 0;
                foreach (FlyObject i in InFly)
                {
                    // Each object gets a distinct random launch point, so a group cannot hold more
                    // objects than GetStartPositions produced.
                    int index = r.Next(positionsX.Count);
                    Vector2 start = positionsX[index];
                    positionsX.RemoveAt(index);
                    i.X = start.x;
                    i.Y = start.y;
                    i.item.PositionX = i.X;
                    i.item.PositionY = i.Y;
                    // Each later object is pushed 0.003 further back in z. Restore resets
                    // PositionZ to homeZ, so these offsets do not build up across launches.
                    i.item.PositionZ -= 0.003f * k;
                    // Horizontal speed points toward the centre and grows with a quarter of the
                    // distance to the far edge. Example: markers at 0 and 1000, X = 200 and
                    // r.Next(80) = 50 give distance 200 and vx = 4 + 0.5 × 200 = 104, positive
                    // since 200 is left of the middle.
                    float distance = (i.X < middle ? stageMaxX - i.X : i.X - stageMinX) * 0.25f;
                    float vx = 4f + 0.01f * r.Next(80) * distance;
                    i.velocityX = i.X < middle ? vx : -vx;
                    // Vertical speed is 90% to 100% of maxVelocityY in 1% steps. Spin is 90 to 269
                    // degrees per second, converted to radians, with a random sign.
                    i.velocityY = 0.9f * Options.maxVelocityY + r.Next(11) * 0.01f * Options.maxVelocityY;
                    i.angularVelocity = (r.Next(100) < 50 ? 1 : -1) * (90 + r.Next(180)) * (float)Math.PI / 180f;
                    i.item.ImmediateRiseTransformChanged();
                    // In a multi-object launch, each object waits up to 1.199 s as negative time,
                    // which FlyUp counts up to zero before moving it. A single object starts at
                    // once.
                    i.time = count > 1 ? -r.Next(1200) * 0.001f : 0f;
                    i.damaged = false;
                    k++;
                }
                // LastSet keeps every launched object, because cut ones leave InFly but must still
                // be restored when the launch ends.
                LastSet = new List<FlyObject>(InFly);
                tempBlots = new List<Prefab>(Blots);
                tempSlashFlash = new List<Prefab>(SlashFlash);
                flyEnable = true;
            }
        }

        Trail QueryTrail()
        {
            if (_trailsPool.Count == 0)
                return null;

            return _trailsPool.Dequeue();
        }

        void ReturnTrail(Trail trail)
        {
            _trailsPool.Enqueue(trail);
        }

        /// <summary>
        /// Binds each current touch to a trail. A new touch takes a pooled trail in the Begin
        /// state, or gets none if the pool is empty, and a touch seen again moves to Move. Touches
        /// no longer reported are marked End and their trails return to the pool.
        /// </summary>
        void SyncTrails()
        {
            var touches = PlatformFacade.TouchScreen.GetTouchesDictionary();

            foreach (var touch in touches)
            {
                var pos = Scene.GetTouchScenePosition(touch.Value);

                if (!_trails.ContainsKey(touch.Key))
                {
                    var trailObj = QueryTrail();
                    if (trailObj == null)
                        continue;

                    var container = new TrailContainer(trailObj);

                    _trails.Add(touch.Key, container);

                    container.Trail.Start(0.2f);
                    container.Trail.UpdatePosition(pos);
                }
                else
                {
                    var container = _trails[touch.Key];
                    container.MotionType = MotionType.Move;
                    container.Trail.UpdatePosition(pos);
                }
            }


            List<object> deleteList = new List<object>();
            //Удаляем закончившиеся касания
            foreach (var touch in _trails)
            {
                if (!touches.ContainsKey(touch.Key))
                {
                    touch.Value.MotionType = MotionType.End;
                    deleteList.Add(touch.Key);
                }
            }
            foreach (var key in deleteList)
            {
                ReturnTrail(_trails[key].Trail);
                _trails.Remove(key);
            }
        }

        /// <summary>
        /// Does one frame of play: syncs trails, lets each trail cut at most one object, and moves
        /// every object in InFly. When all objects have fallen out, it restores the launch and
        /// starts the next one.
        /// </summary>
        void FlyUp(float t)
        {
            SyncTrails();

            if (_trails.Count > 0)//если есть след от одного свайпа
            {
                foreach (KeyValuePair<object, TrailContainer> kv in _trails)
                {
                    TrailProjection proj = kv.Value.Trail.GetMiddle();

                    //проверяем, не отсекли ли какие-нибудь самолеты
                    foreach (FlyObject i in InFly)
                    {
                        // A trail can cut only from its second frame on, when its touch is in
                        // Move. Damaged objects, which include flying halves, are never cut.
                        if ((!i.damaged) && (kv.Value.MotionType == MotionType.Move))
                        {
                            Vector2 v = new Vector2(i.item.PositionX, i.item.PositionY);
                            TrailProjection p = kv.Value.Trail.GetProjection(v);
                            if (p != null)
                            {
                                if (Cross(i, p.Position))
                                {
                                    CutOff(i, p);
                                    // CutOff changes InFly, so the loop over it must stop here;
                                    // this also limits each trail to one cut per frame.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //полет
            foreach (FlyObject i in InFly)
            {
                i.time += t;
                if (i.time > 0)
                {
                    //отсчитываем смещения от чистых значений координат, считанных напрямую из сцены (чтобы избежать прогрессирующих ошибок округления)
                    var ti = i.time * Options.timeScale;
                    // ti is scaled by timeScale for position, while rotation advances with the
                    // unscaled frame time.
                    i.item.PositionX = i.X + i.velocityX * ti;
                    i.item.PositionY = i.Y + i.velocityY * ti - 0.5f * G * ti * ti;
                    i.item.Rotation += i.angularVelocity * t;
                    i.item.ImmediateRiseTransformChanged();
                }
            }
            // The launch ends when no object in InFly is above y = -1000, which also holds when
            // InFly is empty.
            if (
                InFly.Find(x => x.item.AbsolutePosition.y > -1000) == null
                )
            {
                foreach (FlyObject i in LastSet)
                {
                    i.Restore();
                }
                InFly.Clear();
                LastSet.Clear();
                flyEnable = false;
                NextSet();
            }
        }

        /// <summary>
        /// An object counts as hit when the point lies inside either half's mesh geometry; a half
        /// that is not a mesh sprite never counts.
        /// </summary>
        bool Cross(FlyObject fo, Vector2 v)
        {
            return Cross(fo.half0.item as MeshSpriteItem, v) || Cross(fo.half1.item as MeshSpriteItem, v);
        }

        bool Cross(MeshSpriteItem mesh, Vector2 v)
        {
            if (mesh == null)
                return false;

            return mesh.GeometryContains(v);
        }

        /// <summary>
        /// Applies a cut at the trail projection. It places a slash flash aligned with the trail's
        /// tangent and plays it, then takes the object out of flight. A toxic object then explodes;
        /// a normal one splits into two flying halves with a splat, a coloured blot and a point.
        /// </summary>
        void CutOff(FlyObject q, TrailProjection proj)
        {
            float angle = proj.GetTangentAngle();
            Random r = new Random();
            var s = tempSlashFlash[0];
            tempSlashFlash.RemoveAt(0);
            s.PositionX = proj.Position.x;
            s.PositionY = proj.Position.y;
            s.Rotation = angle;
            s.ImmediateRiseTransformChanged();

            MeshSpriteItem flash = s.FindObjectByName("flash") as MeshSpriteItem;
            if (flash != null)
            {
                TransformAnimation ta = flash.FindComponent<TransformAnimation>("flash");
                ta?.Start(0.01f);
            }

            q.damaged = true;
            // Once removed from InFly, the item stays where it was cut, with its rotation reset to
            // zero; from then on only its halves move.
            q.item.Rotation = 0;
            q.item.ImmediateRiseTransformChanged();
            InFly.Remove(q);
            if (q.toxic)
            {
                q.half0.item.Visible = false;
                q.half1.item.Visible = false;
                if (bombExplosion != null)
                {
                    bombExplosion.PositionX = q.item.PositionX;
                    bombExplosion.PositionY = q.item.PositionY;
                    bombExplosion.ImmediateRiseTransformChanged();
                    bombExplosion.Stop();
                    bombExplosion.Start();
                }
                // FatalCrash is not awaited, so the symbol animation runs on while this frame
                // continues.
                fatalErrors++;
                FatalCrash();
            }
            else
            {
                var scrap = q.item.Childs.Find(x => x.Name == "splat") as ParticlesEmitter;
                scrap.Stop();
                scrap.Start();
                var halfs = new List<FlyObject>();
                halfs.Add(q.half0);
                halfs.Add(q.half1);
                // The halves fly apart sideways at 120 to 239, and their vertical speeds add up to
                // vy0. With maxVelocityY 1000, vy0 = 250, and r.Next(66) = 30 gives vy1 = 87.5 +
                // 75 = 162.5 and 87.5 for the other half.
                float tempVelocity = (float)(120 + r.Next(120));
                float vy0 = 0.25f * Options.maxVelocityY;
                float vy1 = 0.35f * vy0 + (float)r.Next(66) * 0.01f * vy0;//вертикальная проекция первого обломка
                for (int i = 0; i < halfs.Count; i++)
                {
                    //полет элементов
                    halfs[i].damaged = true;
                    // Halves are marked damaged so they cannot be cut again, and they start at
                    // time 0 from their stored X and Y.
                    halfs[i].time = 0;
                    halfs[i].velocityX = (i == 0) ? -tempVelocity : tempVelocity;
                    halfs[i].velocityY = (i == 0) ? vy1 : vy0 - vy1;
                    halfs[i].angularVelocity = (((float)(r.Next(100) < 50 ? 1 : -1)) * (90f + (float)r.Next(180)) * (float)Math.PI) / 180;
                }
                InFly.Add(q.half0);
                InFly.Add(q.half1);

                var blot = tempBlots[0];
                tempBlots.RemoveAt(0);
                var blotMesh = blot.FindObjectByName("blot") as MeshSpriteItem;
                if (blotMesh != null)
                {
                    blotMesh.Color = q.color;
                }

                blot.SetOpacity(0.8f, 0f);

                blot.Rotation = ((float)Math.PI * (float)r.Next(360)) / 180;
                blot.PositionX = q.item.PositionX;
                blot.PositionY = q.item.PositionY;
                blot.ScaleX = blot.ScaleY = 0.35f + (float)r.Next(66) * 0.01f;
                blot.ImmediateRiseTransformChanged();

                blot.SetOpacity(0f, 0.75f);

                // The score stops at maxScore, and updateScore fires only when the score actually
                // rises.
                if (score < Options.maxScore)
                {
                    score++;
                    Options.updateScore.Rise(gameScene, new Dictionary<string, object> { { "score", score } });
                }
            }
            q.item.FindComponent<SoundComponent>("slashSound")?.Play(false);
        }

        async void FatalCrash()
        {
            if (FEM != null)
                await FEM.TurnOnSymbol();//ждем, пока символы появятся

        }

        void GameEnd()
        {
            Options.gameEnd.Rise(gameScene, new Dictionary<string, object> { { "score", score }, { "fatalErrors", fatalErrors } });
        }

        /// <summary>
        /// Rebuilds the sets and zeroes the counters but leaves flight state, trails and lit error
        /// symbols as they are. Like Load, it needs at least one basket.
        /// </summary>
        public void ResetGame()
        {
            ConfigureSets();
            currentQuintuple = new List<List<FlyObject>>(listOfSets[0]);
            listOfSets.RemoveAt(0);
            //выставляем числу очков 0
            score = 0;
            //выставляем числу ошибок 0
            fatalErrors = 0;
        }

        /// <summary>
        /// Fills positionsX with points a fifth of the stage width apart, stopping before the right
        /// marker, all at y = -920. Example: markers at 0 and 1000 give x = 200, 400, 600 and 800.
        /// </summary>
        private void GetStartPositions(int n)
        {
            positionsX.Clear();
            float length = stageMaxX - stageMinX;
            float step = 0.2f * length;
            for (float i = stageMinX + step; i < stageMaxX; i += step)
            {
                positionsX.Add(new Vector2() { x = i, y = -720 - 200f });
            }
        }

        /// <summary>
        /// Returns a shuffled copy and leaves src unchanged: 2n times, a random element is moved to
        /// the end. An empty list comes back empty.
        /// </summary>
        List<T> RandomList<T>(List<T> src)
        {
            Random r = new Random();
            List<T> shuffled = new List<T>(src);
            var n = shuffled.Count;
            for (int i = 0; i < n * 2; i++)
            {
                var t = r.Next(n);
                var item = shuffled[t];
                shuffled.RemoveAt(t);
                shuffled.Add(item);
            }
            return shuffled;
        }
    }

    /// <summary>
    /// Serves both for a whole flying object and for each of its halves. X and Y are the origin
    /// FlyUp measures from, time is seconds since launch (negative while waiting), and the home
    /// values are where Restore puts the item back.
    /// </summary>
    public class FlyObject
    {
        public VisualObject item { get; set; }
        float _scale;
        public float scale { set { _scale = value; } }
        //задаем координаты цикла
        public float homeX { get; set; }
        public float homeY { get; set; }
        public float homeZ { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        //задаем начальные нормальные (м/сек) проекции начальной скорости
        public float velocityX { get; set; }
        public float velocityY { get; set; }
        float _accelerationY;
        public float accelerationY { set { _accelerationY = value; } }
        public float angularVelocity { get; set; }
        public float time { get; set; }
        public bool toxic { get; set; }
        public Color color { get; set; }
        public bool damaged { get; set; }
        //обломки самолета
        public FlyObject half0 { get; set; }
        public FlyObject half1 { get; set; }
        /// <summary>
        /// Puts the item and, recursively, its halves back at home, upright and visible, and clears
        /// damaged so the object can be launched again.
        /// </summary>
        public void Restore()
        {
            damaged = false;
            item.PositionX = homeX;
            item.PositionY = homeY;
            item.PositionZ = homeZ;
            item.Rotation = 0;
            item.Visible = true;
            item.ImmediateRiseTransformChanged();
            half0?.Restore();
            half1?.Restore();
        }
    }

    /// <summary>
    /// Pairs a pooled trail with its touch phase: Begin when created, Move from the next frame the
    /// touch is seen, and End just before the trail is removed.
    /// </summary>
    public class TrailContainer
    {
        public Trail Trail;

        public MotionType MotionType;

        public TrailContainer(Trail trail)
        {
            Trail = trail;
            MotionType = MotionType.Begin;
        }
    }
}
