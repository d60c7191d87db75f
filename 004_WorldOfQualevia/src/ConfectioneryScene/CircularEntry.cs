/*
 * Plays an entry animation in which a dummy's child visual objects spiral around its origin while
 * growing back to their original size. Load records each child's polar position and X scale, then
 * hides and shrinks it. StartEntry shows the children and starts the motion. Update then advances
 * one shared angle at a speed that keeps accelerating, until cycleNumber full turns are reached.
 * Each child is placed on its own circle and scaled in proportion to progress, so nothing moves
 * until StartEntry is called after Load.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using System;
using System.Collections.Generic;
using Enumerable = System.Linq.Enumerable;
using Moon.Framework.Objects.Models.Scenes;

namespace WorldOfQualevia.ConfectioneryScene
{
    public class CircularEntry : Behavior<Dummy, CircularEntryShared>, ILoadBehavior, IUpdateBehavior
    {
        List<CircularMotionMember> members = new List<CircularMotionMember>();
        public void Load(LoadArgs e)
        {
            foreach (var v in Sender.Childs)
            {
                var o = v as VisualObject;
                if (o != null)
                {
                    // startAngle is in degrees and radius is the distance from the parent origin;
                    // a child at (0, 50) gets startAngle 90 and radius 50. Only ScaleX is kept, so
                    // the final X and Y scales are equal.
                    members.Add(new CircularMotionMember
                    {
                        item = o,
                        startAngle = 180.0f * MathF.Atan2(o.PositionY, o.PositionX) / MathF.PI,
                        radius = MathF.Sqrt(o.PositionX * o.PositionX + o.PositionY * o.PositionY),
                        maxScale = o.ScaleX
                    });
                    o.Visible = false;
                    o.ScaleX = 0.05f;
                    o.ScaleY = 0.05f;
                    o.ImmediateRiseTransformChanged();
                }
            }
            // Copied from the options so the acceleration in Update changes this field and leaves
            // the option untouched.
            anglularSpeed = Options.anglularSpeed;
        }
        float angle;
        bool allowEntry;
        float anglularSpeed;

        public void Update(UpdateArgs e)
        {
            if (!allowEntry) return;

            // With the defaults (1 turn, speed 90, acceleration 2), 90t + t² = 360 gives t ≈ 3.8
            // in e.Time units before the turn completes.
            var totalAngle = Options.cycleNumber * 360; 
            this.angle += anglularSpeed * e.Time;
            // Clamping makes this last frame land each child exactly a whole number of turns from
            // its start at full maxScale; allowEntry then stops later updates.
            if (this.angle > totalAngle)
            {
                this.angle = totalAngle;
                allowEntry = false;
            }
            anglularSpeed += Options.angularAcceleration * e.Time;

            foreach (var m in members)
            {
                // Adds the shared angle to the member's own start and converts degrees to radians
                // for Cos and Sin.
                float ang = MathF.PI * (m.startAngle + this.angle) / 180;
                m.item.PositionX = m.radius * MathF.Cos(ang);
                m.item.PositionY = m.radius * MathF.Sin(ang);

                // Scale grows linearly with the angle; at 180 of 360 degrees each child is at half
                // its maxScale.
                float scale = m.maxScale * this.angle / totalAngle;
                m.item.ScaleX = scale;
                m.item.ScaleY = scale;

                m.item.ImmediateRiseTransformChanged();
            }
        }

        public void StartEntry()
        {
            this.angle = 0;
            // Resets the angle so each call restarts from the shrunken state.
            Sender.ForeachVisualObject(o => o.Visible = true);
            allowEntry = true;
        }
    }
    /// <summary>
    /// Per-child record of the polar start position and the target scale for the entry animation.
    /// </summary>
    public class CircularMotionMember
    {
        public VisualObject item { get; set; }

        public float startAngle { get; set; }
        public float radius { get; set; }
        public float maxScale { get; set; }
    }
}
