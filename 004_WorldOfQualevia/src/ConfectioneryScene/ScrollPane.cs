/*
 * Runs a horizontal, looping carousel of sample buttons on a game scene, showing one configured
 * group at a time. Load sizes the frame, fill and mask panels to the viewport width minus 10
 * around x = 512, and records each group's button prefabs with their home positions.
 * UpdateThumbnails(n) sends the previous group home and lays out group n; it allows scrolling only
 * when the row is wider than the mask. Motion moves the row with the finger, Update times the drag
 * and then glides, and Cycle wraps buttons that leave one edge to the other end. Scrolling stays
 * off until UpdateThumbnails enables it.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WorldOfQualevia.ConfectioneryScene
{
    public class ScrollPane : Behavior<GameScene, ScrollPaneShared>, ILoadBehavior, IUpdateBehavior, IMotionBehavior
    {
        GameScene gameScene;
        float sceneWidth;
        float touchTopLimit;
        float minX;
        float maxX;
        float gap;

        /// <summary>
        /// Pairs a button with the position it had at load, restored when its group is swapped out.
        /// </summary>
        internal class SPbutton { public Prefab button { get; set; } public Vector home { get; set; } }
        /// <summary>
        /// One list per configured group, in configuration order; UpdateThumbnails indexes it by n.
        /// </summary>
        List<List<SPbutton>> SamplesGroups = new List<List<SPbutton>>();

        List<SPbutton> currentSamples;
        /// <summary>
        /// Starts at -1 so the first UpdateThumbnails call with a valid n is never skipped as a
        /// repeat.
        /// </summary>
        int currentIndex = -1;

        UIPanel panemask;

        bool allowScroll;
        bool scrollEnabled;
        float startTouchX;
        /// <summary>
        /// 1 times an active drag, 2 runs the inertial glide, 0 leaves the row idle.
        /// </summary>
        int timeFlag;
        float scrollTime;
        float inertialSpeed;
        /// <summary>
        /// Holds the most recent drag x positions, up to ten of them.
        /// </summary>
        List<float> touchX = new List<float>();
        /// <summary>
        /// Threshold that CheckTouchMoving compares position differences against.
        /// </summary>
        float deltaX;

        public void Load(LoadArgs e)
        {
            gameScene = Scene as GameScene;
            sceneWidth = gameScene.ViewPortWidth;

            var pane = gameScene.FindObjectByPath(Options.paneFrame) as UIPanel;
            var fill = gameScene.FindObjectByPath(Options.paneFill) as UIPanel;

            panemask = Scene.FindObjectByPath(Options.paneMask) as UIPanel;

            // With a viewport width of 1024, the width is 1014, minX is 5 and maxX is 1019.
            float width = sceneWidth - 10;
            minX = 512 - 0.5f * width;
            maxX = 512 + 0.5f * width;

            if (pane != null)
            {
                // Set to the pane's absolute y plus half its height; Down touches above this are
                // ignored, and the value stays 0 when no pane is found.
                touchTopLimit = pane.AbsolutePosition.y + 0.5f * pane.Height;
                pane.Width = width;
            }
            if (fill != null)
            {
                fill.Width = width;
            }
            if (panemask != null)
            {
                panemask.Width = width;
            }

            foreach (var g in Options.samplesByGroup.samplesGroup)
            {
                var buttons = new List<SPbutton>();
                foreach (var b in g.Sample)
                {
                    // Paths that do not resolve to a Prefab are skipped, so a group may hold fewer
                    // buttons than configured.
                    var button = Scene.FindObjectByPath(b.sample) as Prefab;
                    if (button != null)
                    {
                        buttons.Add(
                            new SPbutton
                            {
                                button = button,
                                home = new Vector(button.PositionX, button.PositionY, button.PositionZ)
                            }
                        );

                        button.ForeachVisualObject(o => o.StencilMask = panemask.Mask);
                    }
                }
                SamplesGroups.Add(buttons);
            }

            scrollEnabled = true;
            scrollTime = 0;
            timeFlag = 1;
        }

        public void Motion(MotionArgs e)
        {
            if (!allowScroll) return;

            if (e.MotionInfo.Type == MotionType.Down)
            {
                // Only touches at or below the pane limit start a drag, and each accepted Down
                // restarts the drag timer.
                if (e.MotionInfo.PositionScene.y > touchTopLimit) return;

                startTouchX = e.MotionInfo.PositionScene.x;

                touchX.Add(e.MotionInfo.PositionScene.x);
                scrollEnabled = true;
                scrollTime = 0;
                timeFlag = 1;
            }
            else if (e.MotionInfo.Type == MotionType.Move)
            {
                // Move events are ignored after release and before any recorded Down.
                if (!scrollEnabled || touchX.Count == 0) return;

                float x = e.MotionInfo.PositionScene.x;
                float prevX = touchX[touchX.Count - 1];

                touchX.Add(x);
                // Keeps only the latest ten positions for CheckTouchMoving.
                if (touchX.Count > 10) touchX.RemoveAt(0);

                foreach (var o in currentSamples)
                {
                    // The row moves by the finger's step times scrollDeceleration; a 20-unit step
                    // at factor 1.0 moves every button 20.
                    o.button.PositionX += (x - prevX) * Options.scrollDeceleration;
                    o.button.ImmediateRiseTransformChanged();
                }

                // A leftward step wraps buttons off the left edge, and a rightward step wraps
                // buttons off the right edge.
                if (x != prevX)
                    Cycle(x < prevX);
            }
            else if (e.MotionInfo.Type == MotionType.Up)
            {
                if (!scrollEnabled) return;

                scrollEnabled = false;
                if (CheckTouchMoving() && scrollTime > 0)
                {
                    // The glide speed is the whole drag's displacement divided by its duration; a
                    // drag from 300 to 200 over 0.5 gives -200 per time unit, so the row glides
                    // left.
                    inertialSpeed = (touchX[touchX.Count - 1] - startTouchX) / scrollTime;
                    timeFlag = 2;
                }
                else
                {
                    inertialSpeed = 0;
                    timeFlag = 0;
                }
            }
        }

        bool CheckTouchMoving()
        {
            // Compares the last x with every sample except the last two, so with fewer than three
            // samples it returns false and no glide follows.
            if (touchX.Count == 0) return false;

            var x = touchX[touchX.Count - 1];
            for (int i = 0; i < touchX.Count - 2; ++i)
            {
                if (Math.Abs(x - touchX[i]) > deltaX) return true;
            }

            return false;
        }

        public void Update(UpdateArgs e)
        {
            if (!allowScroll) return;

            if (timeFlag == 1)
            {
                scrollTime += e.Time;
            }
            else if (timeFlag == 2)
            {
                foreach (var o in currentSamples)
                {
                    o.button.PositionX += inertialSpeed * e.Time;
                    o.button.ImmediateRiseTransformChanged();
                }

                // The speed shrinks by 5% per frame, so the slowdown depends on frame rate. It
                // never becomes exactly zero, so Cycle keeps running.
                inertialSpeed *= 0.95f;

                Cycle(inertialSpeed < 0);
            }
        }

        void Cycle(bool left)
        {
            if (left)
            {
                // Moves at most one button per call. With buttonWidth 50 and minX 5, a button
                // centred at -25 has its right edge at 0 and jumps past the rightmost button.
                var outOfRange = currentSamples.Find(o => o.button.PositionX + 0.5f * Options.buttonWidth < minX);
                if (outOfRange != null)
                {
                    var lastButton = currentSamples.OrderBy(o => o.button.PositionX).LastOrDefault();
                    outOfRange.button.PositionX = lastButton.button.PositionX + Options.buttonWidth + gap;
                    outOfRange.button.ImmediateRiseTransformChanged();
                }
            }
            else
            {
                // Mirrors the left case: the first button whose left edge passes maxX moves in
                // front of the leftmost button.
                var outOfRange = currentSamples.Find(o => o.button.PositionX - 0.5f * Options.buttonWidth > maxX);
                if (outOfRange != null)
                {
                    var firstButton = currentSamples.OrderBy(o => o.button.PositionX).FirstOrDefault();
                    outOfRange.button.PositionX = firstButton.button.PositionX - Options.buttonWidth - gap;
                    outOfRange.button.ImmediateRiseTransformChanged();
                }
            }
        }

        public async void UpdateThumbnails(int n)
        {
            // Re-selecting the shown group does nothing. On the first call force stays true, so
            // the shrink-and-grow animation is skipped.
            if (currentIndex == n) return;
            float _time = 0.2f;
            float _scale = 0.05f;
            bool force = true;

            if (currentSamples != null)
            {
                force = false;
                foreach (var b in currentSamples)
                {
                    SetAlpha(b.button, 0.0f, _time);
                    SetScale2D(b.button, _scale, _time);
                }
                // The old group fades and shrinks over 0.2, then returns to its home position at
                // full scale and alpha.
                await Script.Wait(0.2f);
                foreach (var b in currentSamples)
                {
                    b.button.PositionX = b.home.x;
                    b.button.PositionY = b.home.y;
                    b.button.PositionZ = b.home.z;
                    b.button.ScaleX = 1.0f;
                    b.button.ScaleY = 1.0f;
                    SetAlpha(b.button, 1.0f, _time);
                    b.button.ImmediateRiseTransformChanged();
                }
            }

            // An out-of-range n stops here once the old group has gone home; currentIndex and
            // currentSamples keep their previous values.
            if (n < 0 || !(n < SamplesGroups.Count)) return;

            allowScroll = false;

            currentIndex = n;

            currentSamples = new List<SPbutton>(SamplesGroups[n]);
            float _width = (currentSamples.Count * Options.buttonWidth + (currentSamples.Count - 1) * gap);

            // A row that fits is centred on 512; four 50-wide buttons with no gap are 200 wide, so
            // x0 is 412 and the centres are 437, 487, 537 and 587. A wider row starts at the
            // mask's left edge plus 2 * gap.
            float x0 = _width < panemask.Width + 2 * gap ? 
                512 - 0.5f * _width : 
                512 - 0.5f * panemask.Width + 2 * gap;

            allowScroll = _width > panemask.Width + 2 * gap;

            int i = 0;
            foreach (var b in currentSamples)
            {
                if (!force)
                {
                    b.button.ScaleX = _scale;
                    b.button.ScaleY = _scale;
                }
                b.button.PositionX = x0 + 0.5f * Options.buttonWidth + i * (Options.buttonWidth + gap);
                b.button.PositionY = panemask.AbsolutePosition.y;
                // Buttons sit on the mask's y, 0.002 below its z.
                b.button.PositionZ = panemask.AbsolutePosition.z - 0.002f;
                b.button.ImmediateRiseTransformChanged();

                ++i;
            }

            // After a swap, the new group grows from 0.05 back to full scale over 0.2.
            if (!force)
            {
                foreach (var b in currentSamples)
                {
                    SetScale2D(b.button, 1.0f, _time);
                }
            }
        }

        void SetScale2D(VisualObject o, float s, float t)
        {
            // The z scale stays at 1, so only the 2D size animates.
            o.ScaleAnimation.SetScale(
                new Vector(s, s, 1.0f), t);
            o.ScaleAnimation.StartAsync();
        }

        void SetAlpha(VisualObject o, float a, float t)
        {
            o.AlphaAnimation.SetAlpha(a, t);
            o.AlphaAnimation.StartAsync();
        }
    }
}
