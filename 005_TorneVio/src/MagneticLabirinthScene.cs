/*
 * Runs a magnetic maze minigame: a magnet moves only along the border of a rectangle, and a ball
 * rolls along a graph of maze segments toward the magnet's projection on its current edge.
 * SetLabirinth builds the nodes, edges and adjacency map from the chosen config and places the
 * ball and magnet. Each frame, Update runs BallTracking and LookOut. Motion turns taps near the
 * border into a perimeter slide, which getShortestTrack, getTrack and insertPointToPath compute.
 * Reaching the end node runs FinishBall; reaching a snare runs Ensnare and then NewBall. The flags
 * FallDown, TrackingEnabled and MagnetMotionEnabled, together with SlideCounter, coordinate these
 * async paths. Load must run before SetLabirinth, and ActivateMagnet(true) must run before taps
 * can move the magnet.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace TorneVio
{
    /// <summary>
    /// Скрипт сцены лабиринта.
    /// 
    /// Управляющая "магнитом" область должна быть дочерней по отношению к области с уже работающим магнитным лабиринтом,
    /// за основу которую копируют первое видение этого скрипта
    /// </summary>
    public class MagneticLabirinthScene : Behavior<GameScene, MagneticLabirinthShared>, ILoadBehavior, IUpdateBehavior, IMotionBehavior
    {
        /// <summary>
        /// Прямоугольник перемещения, задающийся 4-мя углами смещения магнита
        /// </summary>
        List<Vector2> Corners = new List<Vector2>();

        /// <summary>
        /// Текущая конфигурация лабиринта
        /// </summary>
        LabirinthVersionOptions CurrentConfig;

        /// <summary>
        /// Текущий граф лабиринта
        /// </summary>
        List<GraphEdge> Graph;
        
        /// <summary>
        /// Список уникальных точек (перекрестков) лабиринта
        /// </summary>
        List<VisualObject> GraphNodes;

        /// <summary>
        /// Словарь списков смежных перекрестков по принципу "перекресток с ключем = [перекрестки смежные с ключем]"
        /// </summary>
        Dictionary<VisualObject, List<VisualObject>> Crossings;

        /// <summary>
        /// Список ловушек
        /// </summary>
        List<Skeleton> Snares;

        /// <summary>
        /// Текущее ребро, по которому катится шар
        /// </summary>
        GraphEdge CurrentEdge;

        /// <summary>
        /// Шар
        /// </summary>
        VisualObject Ball;

        /// <summary>
        /// Магнит
        /// </summary>
        VisualControl Magnet;

        /// <summary>
        /// Лабиринт
        /// </summary>
        VisualObject Labirinth;
        
        /// <summary>
        /// Узел лабиринта, для достижения которого нужно закатить шар
        /// </summary>
        VisualObject EndNode;
        
        /// <summary>
        /// Узел лабиринта, с которого начинается маршрут шара
        /// </summary>
        VisualObject StartNode;
        
        /// <summary>
        /// Перекрёсток/ловушка, около которых последний раз остановился шар
        /// </summary>
        VisualObject BallCurrentStop;
        
        /// <summary>
        /// Точка, на которой остановился шар после последнего перемещения
        /// </summary>
        Vector LastBallDestination;
        
        /// <summary>
        /// Сибмол, обозначающий что змея вертит головой
        /// </summary>
        string LOOKING_OUT = "lookingOut";
        
        /// <summary>
        /// Сибмол, обозначающий что змея готова
        /// </summary>
        string READY = "ready";

        /// <summary>
        /// Можно ли двигать магнитом
        /// </summary>
        bool MagnetMotionEnabled;
        
        /// <summary>
        /// Падает ли шар
        /// </summary>
        bool FallDown;

        /// <summary>
        /// Angle thresholds in radians, the same unit as APPR15, which is built from 15 degrees;
        /// both are compared with Vector2.GetAngle results when the ball picks an edge at a
        /// crossing.
        /// </summary>
        float APPR90 = 1.5393804f;

        float APPR15 = (float)(15f * Math.PI / 180f);

        /// <summary>
        /// Контролируется ли магнитом шар
        /// </summary>
        bool TrackingEnabled;

        /// <summary>
        /// Скорость шара
        /// </summary>
        float Speed;

        /// <summary>
        /// Scene is cast once in Load, and every lookup by path goes through it, so SetLabirinth
        /// depends on Load having run first.
        /// </summary>
        GameScene gameScene;

        /// <summary>
        /// Номер последнего запущенного перемещения магнита
        /// </summary>
        int SlideCounter;

        /// <summary>
        /// Runs once, before any maze is chosen. It finds the magnet, parks it at (MagnetMinX,
        /// MagnetMaxY), which is the point GetMagnetHomePosition returns for BottomLeft, and builds
        /// the perimeter corner list.
        /// </summary>
        public void Load(LoadArgs e)
        {
            gameScene = Scene as GameScene;
            
            Magnet = gameScene.FindObjectByPath(Options.MagnetPath) as VisualControl;
            // The magnet control takes no input of its own; it moves only through Motion and
            // SlideToPosition.
            Magnet.UserInteractions = false;

            Magnet.PositionX = Options.MagnetMinX;
            Magnet.PositionY = Options.MagnetMaxY;

            Speed = Options.BallSpeed;

            // Corners are stored in perimeter order, so each consecutive pair, and the last with
            // the first, shares a side. getTrack walks this list forward or reversed to go either
            // way around, and getShortestTrack reads Corners[0] and Corners[2] as opposite
            // corners.
            Corners.Add(new Vector2(Options.MagnetMinX, Options.MagnetMinY));
            Corners.Add(new Vector2(Options.MagnetMaxX, Options.MagnetMinY));
            Corners.Add(new Vector2(Options.MagnetMaxX, Options.MagnetMaxY));
            Corners.Add(new Vector2(Options.MagnetMinX, Options.MagnetMaxY));
        }

        public void Update(UpdateArgs e)
        {
            // Speed becomes this frame's displacement, BallSpeed times e.Time. For example,
            // BallSpeed 300 with e.Time 0.02 gives 6 units, and BallTracking caps the step to the
            // remaining distance.
            Speed = Options.BallSpeed * e.Time;
            
            // Nothing moves until SetLabirinth has picked a config. FallDown pauses tracking and
            // snare reactions while the ball shrinks; after FinishBall it stays set until the next
            // SetLabirinth.
            if (CurrentConfig != null && !FallDown)
            {
                BallTracking();

                LookOut();
            }
        }

        /// <summary>
        /// Переключение лабиринта.
        /// 
        /// Выбирает соответствующую конфигурацию и загружает её
        /// </summary>
        /// <param name="index">Ключ конфигурации лабиринта</param>
        public async void SetLabirinth(int index)
        {
            if (index == Options.labirinthVersions.Count())
                throw new Exception("Index out of range");
            
            // Every graph collection is rebuilt from scratch, so nothing from the previous maze
            // survives a switch.
            CurrentConfig = Options.labirinthVersions[index];
            GraphNodes = new List<VisualObject>();
            Graph = new List<GraphEdge>();
            Snares = new List<Skeleton>();
            Crossings = new Dictionary<VisualObject, List<VisualObject>>();

            // Each config segment becomes one edge. Its endpoints are resolved by scene path and
            // added to GraphNodes once, compared by reference, so a crossing shared by several
            // segments appears only once.
            foreach (GraphSegmentOptions edge in CurrentConfig.Graph.graph)
            {
                var endPoint0 = gameScene.FindObjectByPath(edge.EndPoint0);
                var endPoint1 = gameScene.FindObjectByPath(edge.EndPoint1);

                if (!GraphNodes.Contains(endPoint0))
                    GraphNodes.Add(endPoint0);

                if (!GraphNodes.Contains(endPoint1))
                    GraphNodes.Add(endPoint1);

                Graph.Add(new GraphEdge
                {
                    node0 = endPoint0,
                    node1 = endPoint1
                });
            }

            // Builds the adjacency map: each node lists the opposite end of every edge that
            // touches it. GraphNodes has no duplicates, so Crossings.Add never meets a repeated
            // key; a segment listed twice in the config would list that neighbor twice.
            foreach (VisualObject cross in GraphNodes)
            {
                var neighboringNodes = new List<VisualObject>();
                foreach (GraphEdge edge in Graph)
                {
                    if (edge.node0 == cross)
                        neighboringNodes.Add(edge.node1);
                    else if (edge.node1 == cross)
                        neighboringNodes.Add(edge.node0);
                }
                Crossings.Add(cross, neighboringNodes);
            }

            Labirinth = gameScene.FindObjectByPath(CurrentConfig.LabirinthPath);
            Labirinth.Visible = true;
            Ball = gameScene.FindObjectByPath(CurrentConfig.BallPath);
            
            // Start and end are matched by Name against the text after the last backslash of the
            // configured path: "A\\B\\P3" yields "P3". A path with no backslash is used whole,
            // because LastIndexOf returns -1. Only nodes that are segment endpoints can match.
            StartNode = GraphNodes.Find(x => x.Name == CurrentConfig.PointStart.Substring(CurrentConfig.PointStart.LastIndexOf("\\") + 1));
            EndNode = GraphNodes.Find(x => x.Name == CurrentConfig.PointEnd.Substring(CurrentConfig.PointEnd.LastIndexOf("\\") + 1));
            
            // When no node matches, the ball keeps its current position and BallCurrentStop is
            // left unchanged.
            if (StartNode != null)
            {
                Ball.PositionX = StartNode.PositionX;
                Ball.PositionY = StartNode.PositionY;
                BallCurrentStop = StartNode;
                Ball.ImmediateRiseTransformChanged();
            }                

            // The ball starts on the first edge touching StartNode; BallTracking moves it only
            // along CurrentEdge.
            CurrentEdge = GetStartSegment();

            // Each snare starts in the LOOKING_OUT state that LookOut expects. BallTracking
            // compares these same objects with edge vertices, so a snare catches the ball only if
            // it is also a segment endpoint.
            for (int i = 0; i < CurrentConfig.Snares.Snares.Count(); i++)
            {
                var s = gameScene.FindObjectByPath(CurrentConfig.Snares.Snares[i].Snare) as Skeleton;
                s.SetVariable("snareStatus", LOOKING_OUT);
                Snares.Add(s);
            }

            Vector2 homePos = GetMagnetHomePosition();

            // The first maze places the magnet instantly; later switches animate it home along the
            // perimeter.
            if (index == 0)
            {
                Magnet.PositionX = homePos.x;
                Magnet.PositionY = homePos.y;

                Magnet.ImmediateRiseTransformChanged();
            }
            else
            {
                await SlideToPosition(homePos);
            }

            // These lines run only after the slide finishes. The magnet then ignores taps until
            // ActivateMagnet(true) is called.
            FallDown = false;

            MagnetMotionEnabled = false;
        }

        /// <summary>
        /// Получает положение магнита на экране
        /// </summary>
        /// <returns></returns>
        Vector2 GetMagnetHomePosition()
        {
            // Maps the configured start corner to rectangle coordinates, pairing MaxY with Bottom
            // and MinY with Top. Any other MagnetStart value leaves the magnet where it is.
            if (CurrentConfig.MagnetStart == MagnetPosition.BottomLeft)
            {
                return new Vector2(Options.MagnetMinX, Options.MagnetMaxY);
            }
            else if (CurrentConfig.MagnetStart == MagnetPosition.BottomRight)
            {
                return new Vector2(Options.MagnetMaxX, Options.MagnetMaxY);
            }
            else if (CurrentConfig.MagnetStart == MagnetPosition.TopLeft)
            {
                return new Vector2(Options.MagnetMinX, Options.MagnetMinY);
            }
            else if (CurrentConfig.MagnetStart == MagnetPosition.TopRight)
            {
                return new Vector2(Options.MagnetMaxX, Options.MagnetMinY);
            }

            return new Vector2(Magnet.PositionX, Magnet.PositionY);
        }

        /// <summary>
        /// Получене кромки, выходящей из начального узла лабиринта
        /// </summary>
        /// <returns></returns>
        GraphEdge GetStartSegment()
        {
            // Returns the first edge, in config order, that touches StartNode. It returns null
            // when no edge does or when Graph was never built, and BallTracking does nothing while
            // CurrentEdge is null.
            return Graph?.Find(x => x.node0 == StartNode || x.node1 == StartNode);
        }

        /// <summary>
        /// Перемещение магнита в точку касания по прямоугольному пути
        /// </summary>
        /// <param name="e"></param>
        public async void Motion(MotionArgs e)
        {
            // Converts the tap into the magnet parent's coordinates, the same space used by the
            // Magnet* limits and Corners.
            float x = e.MotionInfo.PositionScene.x - Magnet.Parent.PositionX;
            float y = e.MotionInfo.PositionScene.y - Magnet.Parent.PositionY;

            float minX = Options.MagnetMinX;
            float maxX = Options.MagnetMaxX;
            float minY = Options.MagnetMinY;
            float maxY = Options.MagnetMaxY;

            float delta = 30;

            // Only clicks move the magnet, and only while ActivateMagnet(true) has enabled it.
            if (e.MotionInfo.Type == MotionType.Click)
            {
                if (!MagnetMotionEnabled) return;

                // A tap counts only if its x is within 30 units of MagnetMinX or MagnetMaxX, or
                // its y is within 30 of MagnetMinY or MagnetMaxY. Taps in the middle of the
                // rectangle are ignored.
                if (Math.Abs(x - minX) > delta && Math.Abs(x - maxX) > delta &&
                    Math.Abs(y - maxY) > delta && Math.Abs(y - minY) > delta)
                {
                    return;
                }

                if (x < minX) x = minX; else if (x > maxX) x = maxX;
                if (y < maxY) y = maxY; else if (y > minY) y = minY;

                // Finds the nearest vertical side a and nearest horizontal side b, then snaps the
                // point onto whichever of the two it is closer to, keeping the other coordinate.
                // getShortestTrack repeats this snapping on the point it receives.
                float a = Math.Abs(x - minX) < Math.Abs(x - maxX) ? minX : maxX;
                float b = Math.Abs(y - maxY) < Math.Abs(y - minY) ? maxY : minY;

                bool useX = Math.Abs(x - a) > Math.Abs(y - b);

                float p_x = useX ? x : a;
                float p_y = useX ? b : y;
                                
                // An accepted tap hands ball control to the magnet; it stays on until a finish or
                // a snare turns it off.
                TrackingEnabled = true;

                await SlideToPosition(new Vector2(p_x, p_y));
            }
        }

        /// <summary>
        /// Прямоугольное перемещение магнита в точку
        /// </summary>
        /// <param name="p">Точка</param>
        /// <returns></returns>
        async Task SlideToPosition(Vector2 p)
        {
            // Stops any slide in progress so a new tap takes over. A SlideToPosition call that is
            // already awaiting sees the newer call and ends without playing its remaining legs.
            Magnet.TranslateAnimation.Stop();
            // Each call takes a new number. The check after every leg ends this call as soon as a
            // newer slide has started.
            int slide = ++SlideCounter;

            Magnet.FindComponent<SoundComponent>("general64")?.Play(false);

            var currentTrack = getShortestTrack(p);

            // Null means the target is off the border or within 0.5 units of the magnet, so the
            // magnet does not move; the sound has already played.
            if (currentTrack == null) return;

            while (currentTrack.Count() > 0)
            {
                Vector2 p1 = currentTrack[0];
                currentTrack.RemoveAt(0);
                Vector2 p0 = new Vector2(Magnet.PositionX, Magnet.PositionY);

                // Leg duration is proportional to length: a 400-unit leg takes 400 × 0.0005 = 0.2,
                // so the magnet moves at a constant rate through corners.
                float time = (p1 - p0).GetLengthXY() * 0.0005f;

                Magnet.TranslateAnimation.SetTranslate(new Vector(p1.x, p1.y, Magnet.PositionZ), time);
                await Magnet.TranslateAnimation.StartAsync();

                if (slide != SlideCounter) return;
            }
        }

        List<Vector2> getShortestTrack(Vector2 p)
        {
            // c0 is (MagnetMinX, MagnetMinY) and c1 is (MagnetMaxX, MagnetMaxY). The y clamp below
            // treats c0.y as the upper limit and c1.y as the lower one.
            var c0 = Corners[0];
            var c1 = Corners[2];

            List<Vector2> shortestTrack = null;

            float delta = 30;

            float x = p.x;
            float y = p.y;
            float p_X, p_Y;

            // A target more than 30 units from all four border lines gives null, and
            // SlideToPosition then does nothing.
            if (Math.Abs(x - c0.x) > delta && Math.Abs(x - c1.x) > delta &&
                Math.Abs(y - c0.y) > delta && Math.Abs(y - c1.y) > delta)
            {
                return null;
            }

            if (x < c0.x)
                x = c0.x;
            else if (x > c1.x)
                x = c1.x;

            if (y > c0.y)
                y = c0.y;
            else if (y < c1.y)
                y = c1.y;

            // Snaps the target onto the nearer side so it lies on the perimeter, where
            // insertPointToPath can place it.
            p_X = Math.Abs(x - c0.x) < Math.Abs(x - c1.x) ? c0.x : c1.x;
            p_Y = Math.Abs(y - c0.y) < Math.Abs(y - c1.y) ? c0.y : c1.y;

            bool useX = Math.Abs(x - p_X) > Math.Abs(y - p_Y);

            x = useX ? x : p_X;
            y = useX ? p_Y : y;

            Vector2 corner = new Vector2(x, y);

            Vector2 start = new Vector2(Magnet.PositionX, Magnet.PositionY);

            // Tries both directions around the rectangle and keeps the shorter one; on equal
            // lengths the reversed walk t1 wins. If either track is null the result is null.
            var t0 = getTrack(start, corner, false);
            var t1 = getTrack(start, corner, true);

            if (t0 != null && t1 != null)
                shortestTrack = t0.dist < t1.dist ? t0.path : t1.path;

            return shortestTrack;
        }

        /// <summary>
        /// Builds a walk from p0 to p1 along the perimeter. Example: corners
        /// (0,0),(100,0),(100,100),(0,100), magnet at (50,0), target (100,50). The forward walk
        /// gives legs (100,0),(100,50) with dist 100. The reversed walk passes
        /// (0,0),(0,100),(100,100) with dist 300, so getShortestTrack keeps the forward one.
        /// </summary>
        XPath getTrack(Vector2 p0, Vector2 p1, bool ccw)
        {
            if ((p0 - p1).GetLengthXY() < 0.5f)
            {
                return null;
            }

            float distance = 0;

            List<Vector2> path = new List<Vector2>(Corners);

            //согласуем путь точкам p0 и p1
            path = insertPointToPath(path, p0);
            path = insertPointToPath(path, p1);

            //отсчет пути начиная c p0 против часовой стрелки
            if (ccw) path.Reverse();
            // Rotates the loop until p0 comes first. This depends on insertPointToPath having
            // placed p0 in the list.
            while ((path[0] - p0).GetLengthXY() > 0.05f)
            {
                Vector2 temp = path[0];
                path.RemoveAt(0);
                path.Add(temp);
            }

            //обрезываем все точки после p1 включительно
            int n = path.IndexOf(p1) + 1;
            // Keeps the entries from p0 through p1 and drops everything after p1.
            path.RemoveRange(n, path.Count - n);

            //считаем пройденое расстояние
            for (int i = 1; i < path.Count; i++)
            {
                distance += (path[i - 1] - path[i]).GetLengthXY();
            }

            //убираем точку p0 (она не нужна для движения)
            path.RemoveAt(0);

            // The returned path holds only the points to move to, ending at p1, while dist
            // includes the first leg out of p0.
            return new XPath { path = path, dist = distance };
        }

        /// <summary>
        /// Returns a copy of the loop with P placed in it; the input list is left untouched.
        /// </summary>
        List<Vector2> insertPointToPath(List<Vector2> graph, Vector2 P)
        {
            List<Vector2> list = new List<Vector2>(graph);

            //если P лежит в каком то из сегментов pi-pi+1, то P входит в него
            for (int i = 0; i < list.Count; i++)
            {
                // A point within 0.2 of an existing vertex replaces it instead of being added.
                // This avoids a zero-length leg, and the entry becomes exactly P for the later
                // rotation and IndexOf checks.
                if ((list[i] - P).GetLengthXY() < 0.2f)
                {
                    list[i] = P;
                    return list;
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                var p0 = list[i];
                // The last index pairs with the first to close the loop. P goes right after the
                // first segment whose bounding box contains it; if no segment does, the copy is
                // returned unchanged.
                var p1 = i < list.Count - 1 ? list[i + 1] : list[0];

                if (P.x >= Math.Min(p0.x, p1.x) && P.x <= Math.Max(p0.x, p1.x) &&
                    P.y >= Math.Min(p0.y, p1.y) && P.y <= Math.Max(p0.y, p1.y))
                {
                    if (i < list.Count - 1)
                        list.Insert(i + 1, P);
                    else
                        list.Add(P);

                    break;
                }
            }

            return list;
        }

        /// <summary>
        /// Включает/выключает магнит
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task ActivateMagnet(bool value)
        {
            // The flag changes before any animation plays, so taps are accepted or ignored from
            // this call on.
            MagnetMotionEnabled = value;

            if (value)
            {
                Magnet.FindComponent<SoundComponent>("general65")?.Play(false);
                // The looping "on" animation starts only after lightsUp has finished.
                await Magnet.FindComponent<SkeletonAnimation>("lightsUp")?.StartAsync();
                Magnet.FindComponent<SkeletonAnimation>("on")?.Start();
            }
            else
            {
                Magnet.FindComponent<SkeletonAnimation>("on")?.Stop();
                Magnet.FindComponent<SkeletonAnimation>("off")?.Start();
            }
        }

        /// <summary>
        /// Магнит двигает шар по графу
        /// </summary>
        void BallTracking()
        {
            // Tracking starts only after an accepted tap or SetTrackingEnabled(true).
            if (!TrackingEnabled) return;

            XDirection newDirection = null;
            VisualObject closestVertex = null;

            Vector magnetPosition = new Vector(Magnet.PositionX, Magnet.PositionY);
            Vector ballPosition = new Vector(Ball.PositionX, Ball.PositionY);
            Vector proj = ballPosition;

            if (CurrentEdge != null)
            {
                VisualObject n0 = CurrentEdge.node0;
                VisualObject n1 = CurrentEdge.node1;

                Vector edge0 = new Vector(n0.PositionX, n0.PositionY);
                Vector edge1 = new Vector(n1.PositionX, n1.PositionY);

                // The target is the magnet's projection onto the current edge. When GetProjection
                // reports no projection, the nearer endpoint is used instead, so the ball stops at
                // that end.
                if (!Edge.GetProjection(edge0, edge1, magnetPosition, out proj))
                {
                    proj = ((magnetPosition - edge0).GetLengthXY() < (magnetPosition - edge1).GetLengthXY() ? edge0 : edge1);
                }

                float distance = (proj - ballPosition).GetLengthXY();

                // When the target is more than 1 unit away, the ball steps toward it by Speed,
                // capped so it lands on the target instead of overshooting. For example, Speed 6
                // with 4 units left gives a 4-unit step.
                if (distance > 1f)
                {
                    Vector dir = (proj - ballPosition).Normalize() * Speed;

                    if (dir.GetLengthXY() > distance)
                    {
                        dir = proj - ballPosition;
                    }

                    Ball.PositionX += dir.x;
                    Ball.PositionY += dir.y;
                    Ball.ImmediateRiseTransformChanged();
                    BallCurrentStop = null;
                    // While the ball moves, a vertex counts as reached inside a 10-unit box on
                    // each axis. The end node and snares are checked before plain crossings.
                    closestVertex = ClosestVertexOfEdge(10);

                    if (closestVertex != null)
                    {
                        if (EndNode == closestVertex)
                        {
                            // Ball comes to the end of the maze
                            FinishBall();
                            return;
                        }
                        else if (Snares.Exists(x => x == closestVertex))
                        {
                            // Getting into trap
                            Ensnare(closestVertex as Skeleton);
                            return;
                        }
                        else
                        {
                            BallCurrentStop = closestVertex;
                            // At a crossing the ball switches edges only if the magnet points
                            // along a side edge; it is then snapped onto the vertex so the next
                            // projection starts there. If no edge qualifies, the ball stays on
                            // CurrentEdge.
                            newDirection = CheckCrosswiseDirection(closestVertex);
                            if (newDirection != null)
                            {
                                CurrentEdge = newDirection.edge;
                                Ball.PositionX = closestVertex.PositionX;
                                Ball.PositionY = closestVertex.PositionY;
                                Ball.ImmediateRiseTransformChanged();
                            }
                        }
                    }
                }
                else
                {
                    // Within 1 unit, the ball is placed exactly on the target, but only when the
                    // target has moved more than 0.05 since the last placement. This avoids
                    // raising a transform change every frame.
                    if ((LastBallDestination - proj).GetLengthXY() > 0.05)
                    {
                        LastBallDestination = proj;
                        Ball.PositionX = proj.x;
                        Ball.PositionY = proj.y;
                        Ball.ImmediateRiseTransformChanged();
                    }

                    // A ball resting within 1 unit of a vertex may change edges through
                    // directionAccordingLastEdge, a looser rule than the one used while moving.
                    closestVertex = ClosestVertexOfEdge(1);

                    if (closestVertex != null)
                    {
                        BallCurrentStop = closestVertex;

                        newDirection = directionAccordingLastEdge(closestVertex);

                        if (newDirection != null)
                        {
                            CurrentEdge = newDirection.edge;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Находит ближайшую вершину текущего ребра
        /// </summary>
        /// <param name="delta"></param>
        /// <returns></returns>
        VisualObject ClosestVertexOfEdge(float delta)
        {
            // Uses a square box test per axis, not a circle. node0 wins when both ends fall inside
            // the box.
            if (Math.Abs(Ball.PositionX - CurrentEdge.node0.PositionX) < delta &&
                Math.Abs(Ball.PositionY - CurrentEdge.node0.PositionY) < delta)
                return CurrentEdge.node0;

            if (Math.Abs(Ball.PositionX - CurrentEdge.node1.PositionX) < delta &&
                Math.Abs(Ball.PositionY - CurrentEdge.node1.PositionY) < delta)
                return CurrentEdge.node1;

            return null;
        }

        /// <summary>
        /// Получает наиболее вероятное ребро, при достижении перекрестка
        /// </summary>
        /// <param name="b">Перекресток</param>
        /// <returns></returns>
        XDirection CheckCrosswiseDirection(VisualObject b)
        {
            // b is an endpoint of CurrentEdge, so it is a key in Crossings. The first neighbor in
            // adjacency order wins if it is at least APPR90 from the incoming edge and within
            // APPR15 of the magnet's direction. The node the ball came from is at angle zero to
            // the incoming edge, so it is never chosen.
            var nextNodes = Crossings[b];
            Vector2 magnetPos = new Vector2(Magnet.PositionX, Magnet.PositionY);
            Vector2 crossPos = new Vector2(b.PositionX, b.PositionY);
            Vector2 a = magnetPos - crossPos;
            var neighbor = CurrentEdge.node0 == b ? CurrentEdge.node1 : CurrentEdge.node0;
            Vector2 prevNodePos = new Vector2(neighbor.PositionX, neighbor.PositionY) - crossPos;

            foreach (var v in nextNodes)
            {
                var vPos = new Vector2(v.PositionX, v.PositionY) - crossPos;

                if (Vector2.GetAngle(prevNodePos, vPos) >= APPR90 && Vector2.GetAngle(a, vPos) <= APPR15)
                {
                    return new XDirection
                    {
                        node = v,
                        edge = Graph.Find(x => (x.node0 == b && x.node1 == v) || (x.node0 == v && x.node1 == b))
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Picks an edge for a ball resting at crossing b, considering only neighbors on the
        /// magnet's side (non-negative dot product). A neighbor at least 3.0787609 from the
        /// incoming edge is an along candidate and is returned at once if within APPR15 of the
        /// magnet. Otherwise cross candidates beat along ones, and the last match in order wins.
        /// The node the ball came from sits at angle zero, so when the magnet lies toward it the
        /// current edge itself is returned.
        /// </summary>
        XDirection directionAccordingLastEdge(VisualObject b)
        {
            var nextNodes = Crossings[b];
            Vector2 magnetPos = new Vector2(Magnet.PositionX, Magnet.PositionY);
            Vector2 crossPos = new Vector2(b.PositionX, b.PositionY);
            Vector2 a = magnetPos - crossPos;
            var neighbor = CurrentEdge.node0 == b ? CurrentEdge.node1 : CurrentEdge.node0;
            Vector2 prevNodePos = new Vector2(neighbor.PositionX, neighbor.PositionY) - crossPos;

            VisualObject cross = null;
            VisualObject along = null;
            foreach (var v in nextNodes)
            {
                var vPos = new Vector2(v.PositionX, v.PositionY) - crossPos;

                if (Vector2.DotProduct(a, vPos) >= 0)
                {
                    if (Vector2.GetAngle(prevNodePos, vPos) >= 3.0787609f)
                    {
                        along = v;

                        if (Vector2.GetAngle(a, vPos) <= APPR15)
                        {
                            return new XDirection
                            {
                                node = v,
                                edge = Graph.Find(x => (x.node0 == b && x.node1 == v) || (x.node0 == v && x.node1 == b))
                            };
                        }
                    }
                    else
                    {
                        cross = v;
                    }
                }
            }

            if (cross != null)
            {
                return new XDirection
                {
                    node = cross,
                    edge = Graph.Find(x => (x.node0 == b && x.node1 == cross) || (x.node0 == cross && x.node1 == b))
                };
            }

            if (along != null)
            {
                return new XDirection
                {
                    node = along,
                    edge = Graph.Find(x => (x.node0 == b && x.node1 == along) || (x.node0 == along && x.node1 == b))
                };
            }

            return null;
        }

        /// <summary>
        /// Catches the ball. All control is cut first so Update stops tracking while the ball
        /// shrinks; then the snare goes idle, onLoseBall is raised and NewBall restarts from
        /// StartNode.
        /// </summary>
        async void Ensnare(Skeleton snare)
        {
            MagnetMotionEnabled = false;
            FallDown = true;
            TrackingEnabled = false;

            // выключаем магнит 
            await ActivateMagnet(false);

            // Shrinks the ball to 0.05 over 0.2; NewBall later grows it back from that scale.
            Ball.ScaleAnimation.SetScale(new Vector(0.05f, 0.05f, 1), 0.2f);
            Ball.ScaleAnimation.UpdateInvisible = true;
            await Ball.ScaleAnimation.StartAsync();
            snare.FindComponent<SkeletonAnimation>("MouthOpen")?.Stop();
            snare.FindComponent<SkeletonAnimation>("Idle")?.Start();
            snare.FindComponent<SoundComponent>("gulp")?.Play(false);
            Options.onLoseBall?.Rise(gameScene);
            NewBall();
        }

        /// <summary>
        /// Ends the maze with the same shutdown as Ensnare, then hides the ball, sets every snare
        /// idle and raises OnFinishTask with the current maze under "currentLabirinth". FallDown
        /// stays true, so Update does nothing until SetLabirinth runs again.
        /// </summary>
        async void FinishBall()
        {
            MagnetMotionEnabled = false;
            FallDown = true;
            TrackingEnabled = false;

            await ActivateMagnet(false);

            Ball.ScaleAnimation.SetScale(new Vector(0.05f, 0.05f, 1), 0.2f);
            await Ball.ScaleAnimation.StartAsync();

            Ball.Visible = false;
            Ball.FindComponent<SoundComponent>("stoneDrop")?.Play(false);

            foreach (var snare in Snares)
            {
                snare.FindComponent<SkeletonAnimation>("MouthOpen")?.Stop();
                snare.FindComponent<SkeletonAnimation>("Idle")?.Start();
            }

            Options.OnFinishTask?.Rise(gameScene, new Dictionary<string, object> { { "currentLabirinth", Labirinth } }, Moon.Framework.Script.NativeExecutor.ScriptParametersMode.Dictionary);
        }

        /// <summary>
        /// Waits for the magnet to slide home before reviving the ball. The ball grows from 0.05 to
        /// 1.4 and back to 1, then the magnet switches on and FallDown is cleared. TrackingEnabled
        /// stays false, so the ball waits for the next tap.
        /// </summary>
        async void NewBall()
        {
            await SlideToPosition(GetMagnetHomePosition());

            Ball.ScaleX = 0.05f;
            Ball.ScaleY = 0.05f;

            Ball.PositionX = StartNode.PositionX;
            Ball.PositionY = StartNode.PositionY;
            Ball.ImmediateRiseTransformChanged();

            Ball.FindComponent<SoundComponent>("general14")?.Play(false);

            // Puts the ball back on the start edge, because the previous CurrentEdge led to the
            // snare.
            CurrentEdge = GetStartSegment();

            Ball.ScaleAnimation.SetScale(new Vector(1.4f, 1.4f, 1), 0.25f);
            await Ball.ScaleAnimation.StartAsync();

            Ball.ScaleAnimation.SetScale(new Vector(1, 1, 1), 0.1f);
            await Ball.ScaleAnimation.StartAsync();

            await ActivateMagnet(true);

            FallDown = false;
        }

        /// <summary>
        /// Each snare keeps one of two states in its "snareStatus" variable. It opens its mouth
        /// when the ball comes within 100 units and goes idle at 100 or more, so animations change
        /// only when the threshold is crossed, not every frame.
        /// </summary>
        void LookOut()
        {
            foreach (Skeleton snare in Snares)
            {
                var snareStatus = snare.GetVariable("snareStatus") as string;
                var mouth = snare.FindComponent<SkeletonAnimation>("MouthOpen");

                Vector2 delta = new Vector2(snare.PositionX, snare.PositionY) - new Vector2(Ball.PositionX, Ball.PositionY);
                float distance = delta.GetLengthXY();

                if (snareStatus == LOOKING_OUT && distance < 100)
                {
                    snare.SetVariable("snareStatus", READY);
                    mouth?.Start();
                }
                else if (snareStatus == READY && distance >= 100)
                {
                    snare.SetVariable("snareStatus", LOOKING_OUT);
                    mouth?.Stop();
                    snare.FindComponent<SkeletonAnimation>("Idle")?.Start();
                }
            }
        }

        /// <summary>
        /// Lets outside code give ball control to the magnet, or take it away, without moving the
        /// magnet.
        /// </summary>
        public void SetTrackingEnabled(bool value)
        {
            TrackingEnabled = value;
        }
    }
}
