/*
 * Draws an arrow-head mesh at a target point that eases toward its goal, plus a trail of dot
 * meshes from a start point to just behind the head. Start and target arrive in world space and
 * are stored in the owner's local space through the inverse of its full transform. The target's X
 * and Y are eased by two smoothers that Update advances every frame. The dot meshes are created
 * once in Load, up to DotsLimit, and each frame they are placed or hidden. If the arrow or dot
 * image is missing, Load and Update do nothing.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.Helpers;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script;

namespace StandartBehaviors.SystemBehaviors
{
    public class Arrow : PrefabBehavior<ArrowShared>, ILoadBehavior, IUpdateBehavior
    {
        /// <summary>
        /// Each axis eases on its own toward the target set by InvalidateTarget; both use the Fast
        /// config set in Load.
        /// </summary>
        private readonly SFloat _targetPositionX = new SFloat();
        private readonly SFloat _targetPositionY = new SFloat();

        private Mesh2D _arrowMesh;

        private Mesh2D[] _dotsMeshes;
        /// <summary>
        /// Local-space start of the trail; it stays at the zero vector until InvalidateStart is
        /// called.
        /// </summary>
        private Vector _startPosition;
        /// <summary>
        /// Spacing between dots: dot height times thinness, with thinness floored at 0.001 so
        /// Update never divides by zero; e.g. height 8 and thinness 2 give 16.
        /// </summary>
        private float _step;

        public bool IsValid()
        {
            return this.Options.InternalOptions.Arrow != null && this.Options.InternalOptions.Dot != null;
        }

        public void Load(LoadArgs e)
        {
            if (!this.IsValid())
                return;

            this._targetPositionX.SetConfig(SConfig.Fast);
            this._targetPositionY.SetConfig(SConfig.Fast);

            this._arrowMesh = Mesh2DContructor.Create(this.Sender, this.Options.InternalOptions.Arrow);
            // Pivot at half the image height, matching the half-height that Update trims off the
            // dot trail.
            this._arrowMesh.PivotY = this.Options.InternalOptions.Arrow.SourceHeight * 0.5f;

            // A DotsLimit of zero creates no dots.
            this._dotsMeshes = new Mesh2D[this.Options.InternalOptions.DotsLimit];
            this._step = this.Options.InternalOptions.Dot.SourceHeight *
                         MathF.Max(this.Options.InternalOptions.DotsThinnessy, 0.001f);
            for (var i = 0; i < this._dotsMeshes.Length; i++)
            {
                this._dotsMeshes[i] = Mesh2DContructor.Create(this.Sender, this.Options.InternalOptions.Dot);
                this._dotsMeshes[i].Visible = false;
            }
        }

        public void Update(UpdateArgs e)
        {
            if (!this.IsValid())
                return;

            this._targetPositionX.Update(e.Time);
            this._targetPositionY.Update(e.Time);
            var v = new Vector(this._targetPositionX.Get(), this._targetPositionY.Get());
            // One angle, from the start-to-target direction against the Y axis, rotates both the
            // head and every dot.
            var a = Vector.GetAngleXY(v - this._startPosition, Vector.AxisY);

            this._arrowMesh.Transform.PositionX = v.x;
            this._arrowMesh.Transform.PositionY = v.y;
            this._arrowMesh.Transform.Rotation = a;
            this._arrowMesh.ImmediateRiseTransformChanged();


            var length = (v - this._startPosition).GetLengthXY();
            // Dots stop half an arrow height short of the target so they don't run under the head.
            // With length 100, arrow height 20 and step 16, targetLength is 90 and the count is
            // round(5.625) = 6, capped at the pool size.
            var targetLength = length - this.Options.InternalOptions.Arrow.SourceHeight*0.5f;
            targetLength = MathF.Max(0, targetLength);
            var count = MathF.Min((int) MathF.Round(targetLength/this._step), this._dotsMeshes.Length);

            // dots
            if (length > 0.001f) v = Vector.Lerp(this._startPosition, v, targetLength/length);

            for (var i = 0; i < count; i++)
            {
                // Percent runs from 0 to (count-1)/count, so the first dot sits on the start and
                // the last one sits a step short of the trimmed end; for 6 dots that is 0, 1/6 …
                // 5/6.
                var percent = i/(float) count;

                var m = this._dotsMeshes[i];
                m.Transform.PositionX = MathF.Lerp(this._startPosition.x, v.x, percent);
                m.Transform.PositionY = MathF.Lerp(this._startPosition.y, v.y, percent);
                m.Transform.Rotation = a;
                m.Visible = true;
                m.ImmediateRiseTransformChanged();
            }
            // Hide pooled dots left over from a longer arrow on an earlier frame.
            for (var i = count; i < this._dotsMeshes.Length; i++)
            {
                this._dotsMeshes[i].Visible = false;
            }
        }

        /// <summary>
        /// The new start takes effect on the next Update.
        /// </summary>
        public void InvalidateStart(Vector start)
        {
            var mInv = this.Sender.GetFullTransform().Inverse();
            this._startPosition = Matrix.TransformOrtho(start, mInv);
        }

        /// <summary>
        /// With immediately set, SetAll snaps the eased value straight to the target; otherwise
        /// SetTarget lets Update ease toward it over several frames.
        /// </summary>
        public void InvalidateTarget(Vector target, bool immediately)
        {
            var mInv = this.Sender.GetFullTransform().Inverse();
            var targetT = Matrix.TransformOrtho(target, mInv);
            if (immediately)
            {
                this._targetPositionX.SetAll(targetT.x);
                this._targetPositionY.SetAll(targetT.y);
            }
            else
            {
                this._targetPositionX.SetTarget(targetT.x);
                this._targetPositionY.SetTarget(targetT.y);
            }
        }
    }
}
