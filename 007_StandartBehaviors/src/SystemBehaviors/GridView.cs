/*
 * Turns pointer input on a GuiArea into scrolling, marking and clicking of a grid; the grid's
 * content, position and data live in the options. Down records the touch point and the current
 * scroll position. Move beyond a 10-unit threshold drags the scroll and feeds a velocity
 * recognizer, and a move inside it only marks a cell. Up inside the threshold counts as a click.
 * In Update, when no pointer event came since the last frame and Options.Update returns false, the
 * leftover fling velocity keeps scrolling and decays to zero. In play mode, Load picks a data
 * source by grid type.
 */
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Engine.Content;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
    public class GridView : Behavior<GuiArea, GridViewShared>, ILoadBehavior, IGuiRenderBehavior, IUpdateBehavior
    {
        private readonly VelocityRecognizer _velocityRecognizer = new VelocityRecognizer();
        private readonly MotionArgs _motionArgs = new MotionArgs();

        /// <summary>
        /// Fraction of the starting fling velocity removed per second; decay is linear, so at 3 a
        /// fling stops after about a third of a second.
        /// </summary>
        private float _resistance = 3;
        private float _viewPos;
        /// <summary>
        /// Drag distance in local units below which a touch counts as a click or mark, not a
        /// scroll.
        /// </summary>
        private float _sens = 10;
        private Vector? _downPos;
        private float _velocity;
        private float _velocityOrigin;
        /// <summary>
        /// Set by the pointer handlers and cleared at the end of Update, so inertia is skipped on
        /// any frame that had pointer input.
        /// </summary>
        private bool _readMove;

        public void Load(LoadArgs e)
        {
            this.Sender.UserInteractions = true;
            this._motionArgs.MotionInfo = new MotionInfo();
            this.Sender.GuiAreaDownHandler = this.DownHandler;
            this.Sender.GuiAreaMoveHandler = this.MoveHandler;
            this.Sender.GuiAreaUpHandler = this.UpHandler;

            this.Options.SetDefaultImage(
                this.Sender.Components.OfType<SpriteImageComponent>().FirstOrDefault());

            if (this.Package.PlayMode)
            {
                IGridDataSource dataSource = null;
                switch (this.Options.GridType)
                {
                    case GridViewType.VkFriends:
                        dataSource = new VkFriendsDataSource();
                        break;
                    case GridViewType.VkLeaderboard:
                        dataSource = new VkLeaderboardDataSource(this.Options.LeaderboardType);
                        break;
                }
                // Outside play mode no data source is set, and grid types other than the two
                // listed pass null.
                this.Options.SetDataSource(this.Sender, dataSource);
            }
        }


        public void UnloadAssets(ContentBundle content)
        {
        }

        public void LoadAssets(ContentBundle content)
        {
        }

        public void UpdateRenderTarget(GuiRenderArgs e)
        {
        }


        /// <summary>
        /// Maps a point into local space with its origin at the bounds' top-left corner (min x, max
        /// y) and Y flipped to grow downward; a point 20 units below that corner gives y = 20.
        /// </summary>
        public Vector TranformPosition(Vector p)
        {
            var mInv = this.Sender.GetFullTransform(true).Inverse();
            var b = this.Sender.GetBounds();
            var bMax = b.Max*mInv;
            var bMin = b.Min*mInv;

            var p2 = p*mInv - new Vector(bMin.x, bMax.y, bMin.z);

            p2.y = -p2.y;

            return p2;
        }

        public void DownHandler(Vector p)
        {
            p = this.TranformPosition(p);

            this._downPos = p;
            // Touching the grid stops any running fling.
            this._velocityOrigin = this._velocity = 0;
            this._viewPos = this.Options.GetPosition();

            this._motionArgs.MotionInfo.Type = MotionType.Down;
            this._motionArgs.MotionInfo.PositionScene = p;
            this._velocityRecognizer.UpdateMotion(this._motionArgs);
        }

        public void UpHandler(Vector p)
        {
            p = this.TranformPosition(p);
            this._readMove = true;
            if (this._downPos.HasValue)
            {
                if ((this._downPos.Value - p).GetLength() < this._sens)
                {
                    this.Options.ClickCell(p);
                }
            }

            this._downPos = null;
            this._motionArgs.MotionInfo.Type = MotionType.Up;
            this._motionArgs.MotionInfo.PositionScene = p;
            this._velocityRecognizer.UpdateMotion(this._motionArgs);
        }

        public void MoveHandler(Vector p)
        {
            p = this.TranformPosition(p);
            // Negated because Y grows downward here and dragging down lowers the scroll position
            // (see SetPosition below), so the scroll rate is the opposite of the finger's Y speed.
            this._velocityOrigin = this._velocity = -this._velocityRecognizer.GetVelocity().y; // скорость именно в вюшке
            this._readMove = true;
            if (!this._downPos.HasValue)
            {
                this.Options.ClearMarkCell();
                return;
            }
            // Inside the threshold this is still a possible click, so a cell is marked and nothing
            // scrolls.
            if ((this._downPos.Value - p).GetLength() < this._sens)
            {
                this.Options.MarkCell(p);
                return;
            }
            this._motionArgs.MotionInfo.Type = MotionType.Move;
            this._motionArgs.MotionInfo.PositionScene = p;
            this._velocityRecognizer.UpdateMotion(this._motionArgs);

            // The content follows the finger from the position saved on Down; for example, a saved
            // position of 200, a down y of 50 and a current y of 80 give 170.
            this.Options.SetPosition(this._viewPos - p.y + this._downPos.Value.y);
            this.Options.ClearMarkCell();
        }

        public void Update(UpdateArgs e)
        {
            this._velocityRecognizer.Update(e.Time);
            this.Options.UpdateLoading();
            this.Options.UpdateAnimation(e.Time);
            if (!this._readMove)
            {
                if (!this.Options.Update(e.Time))
                {
                    // Inertia: move by the current velocity, then lower it by a fixed share of the
                    // starting velocity.
                    this.Options.SetPosition(this.Options.GetPosition() + this._velocity*e.Time);
                    this._velocity -= this._velocityOrigin*(this._resistance*e.Time);

                    // A sign change means the decay overshot zero, so it stops. With a start of
                    // 300, resistance 3 and steps of 0.1 s, the velocity goes 300, 210, 120, 30,
                    // then -60, which is clamped to 0.
                    if (this._velocity*this._velocityOrigin < 0)
                    {
                        this._velocity = this._velocityOrigin = 0;
                    }
                }
                else
                {
                    // When Options.Update reports true, any fling is cancelled.
                    this._velocity = this._velocityOrigin = 0;
                }
            }
            this._readMove = false;
        }
    }
}
