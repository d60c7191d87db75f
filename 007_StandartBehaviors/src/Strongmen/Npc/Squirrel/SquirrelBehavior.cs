/*
 * Drives a squirrel prefab that wanders along a graph built from a configured spline path. Load
 * must run before any frame update: it takes the animator and options and builds the controller,
 * graph, A* solver and sound source. Each frame updates the controller, starts a new trip when
 * none is running, and schedules a sound after a random 2 to 5 seconds. A trip finds the node
 * closest to the squirrel, picks a random target, finds an A* path and moves along it segment by
 * segment, turning the sprite to each segment's main axis.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    public class SquirrelBehavior : PrefabBehavior<SquirrelBehaviorSharedOptions>, IUpdateFrameBehavior, ILoadBehavior, IBehaviorAnimationContainer
    {
        public VisualObject Animator;
        public SquirrelOptions SquirrelOptions;
        public SquirrelController Controller;
        public INode FinishPos;
        public INode StartPos;
        public Graph Graph;
        public AStar AStar;
        public IList<INode> Way;
        /// <summary>
        /// Horizontal scale taken at load. Its sign marks a mirrored prefab and flips the rotation
        /// and vertical-scale choices for sideways moves.
        /// </summary>
        public float baseScale;

        public ISoundSource Sound;
        private Timer _timerSound;

        /// <summary>
        /// True while a trip runs, so UpdateFrame never starts overlapping trips.
        /// </summary>
        public bool IsGoing;
        public void UpdateFrame()
        {
            this.Controller.Update();
            if (!this.IsGoing)
            {
                this.DoGoOnWayAsync();
            }

            // A timer is only created after PlaySound clears the field, so at most one sound is
            // pending at a time.
            if (this._timerSound == null)
            {
                this._timerSound = Timer.StartTimer(this.Sender.Scene, this.PlaySound, MathF.Random(2.0f, 5.0f));
            }
        }

        private void PlaySound(object sender, EventArgs eventArgs)
        {
            if (this.Sound != null)
            {
                this.Sound.Play();
            }

            // Clearing the field lets the next UpdateFrame schedule another sound.
            this._timerSound = null;
        }

        public void Load(LoadArgs e)
        {
            this.Animator = this.Options.InternalOptions.Animator;
            this.SquirrelOptions = this.Animator.NativeDataModel as SquirrelOptions;
            this.Controller = new SquirrelController(this);
            this.Graph = Graph.FromSplines(new[] { this.Options.Path.GetVertexes() });
            this.Controller.SetState<SquirrelStateRun>();

            this.AStar = new AStar();

            this.baseScale = this.Sender.ScaleX;
            this.Sound = SoundSourceFactory.CreateSoundSource(this.Options.InternalOptions.SoundSource);
        }


        public float Velocity
        {
            get
            {
                // A velocity below 0.01 counts as unset and is replaced by 100, written back into
                // the options.
                if (Options.InternalOptions.Velocity < 0.01f)
                    Options.InternalOptions.Velocity = 100;
                return Options.InternalOptions.Velocity;
            }
        }

        public async Task GoOnWayAsync(INode from, INode to)
        {
            var delta = to.Position - from.Position;
            var sign = baseScale < 0 ? -1 : 1;

            // For a mostly horizontal segment, the sprite turns a quarter turn and the ScaleY sign
            // picks the facing. For example, with baseScale 1 and delta.X -5, Rotation is -π/2 and
            // ScaleY is positive.
            if (MathF.Abs(delta.X) > MathF.Abs(delta.Y))
            {
                if (baseScale > 0)
                {
                    Sender.Rotation = -MathF.PI / 2;
                }
                else
                {
                    Sender.Rotation = MathF.PI / 2;
                }
                if (delta.X < 0)
                {
                    Sender.ScaleY = MathF.Abs(Sender.ScaleY) * sign;
                }
                else
                {
                    Sender.ScaleY = -MathF.Abs(Sender.ScaleY) * sign;
                }
            }
            else
            {
                // For a vertical segment there is no rotation, and the ScaleY sign follows delta.Y
                // without the mirroring sign.
                Sender.Rotation = 0;
                if (delta.Y < 0)
                {
                    Sender.ScaleY = -MathF.Abs(Sender.ScaleY);
                }
                else
                {
                    Sender.ScaleY = MathF.Abs(Sender.ScaleY);
                }
            }

            // Awaiting the move finishes this segment before the loop starts the next one.
            await ObjectMover.StatNew(Sender, to.Position, this.Velocity);

        }

        /// <summary>
        /// This method is async void, so callers cannot await it. Path or move errors are logged
        /// here, and IsGoing is reset either way so the next frame starts a new trip.
        /// </summary>
        public async void DoGoOnWayAsync()
        {
            this.IsGoing = true;
            try
            {
                this.StartPos = this.Graph.FindClosestNode(this.Sender.AbsolutePosition);
                this.FinishPos = this.Graph.GetRandomNode(this.StartPos);
                this.Way = AStar.FindPath(this.StartPos, this.FinishPos);
                await this.GoOnWayAsync();
            }
            catch (Exception ex)
            {
                Moon.Framework.Utilities.Log.Instance.Exception(ex);
            }

            this.IsGoing = false;
        }

        public async Task GoOnWayAsync()
        {
            // Starting at 1 pairs each node with the one before it. A path with fewer than two
            // nodes moves nothing.
            for (var i = 1; i < this.Way.Count; i++)
            {
                var from = this.Way[i - 1];
                var to = this.Way[i];
                await this.GoOnWayAsync(from, to);
            }
        }

        public BasicAnimation FindAnimation(string name)
        {
            // Returns null when no BasicAnimation component has that name.
            return this.Animator.Components.OfType<BasicAnimation>().FirstOrDefault(c => c.Name == name);
        }
    }
}
