namespace TorneVio
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Objects.Models.Scripting;

    /// <summary>
    /// The cutlet machine: it drops garnish onto the sandwiches of its two carriages until the
    /// sandwich quotas are made, while flies come for the cutlets. It tells the scene the time each
    /// second, offers to skip the scene after OfferSkipDelay seconds and finishes it when the last
    /// sandwich is made.
    /// </summary>
    public class CutletMachineScene : Behavior<GameScene, CutletMachineShared>, ILoadBehavior, IUpdateBehavior
    {
        /// <summary>
        /// Seconds a garnish takes to drop onto a sandwich.
        /// </summary>
        private float dropDuration = 0.3f;

        public int numberOfLostCutlets = 0;

        /// <summary>
        /// Grows by 5 with each sandwich; each cutlet lost to a fly takes 5 off.
        /// </summary>
        public int bonusNumber = 0;

        private readonly List<VisualObject> flies = new List<VisualObject>();

        private Carriage[] carriages;

        /// <summary>
        /// The scene's fly, taken out of it; the flies are its copies.
        /// </summary>
        private VisualObject flyTemplate;

        private int sandwichesLeft;

        private float time = 0.0f;

        private bool skipOffered = false;

        /// <summary>
        /// True once the last sandwich is made: the machine and its flies stop.
        /// </summary>
        public bool Finished => this.sandwichesLeft <= 0;

        public void Load(LoadArgs e)
        {
            this.carriages = new[] { this.Options.Carriage0, this.Options.Carriage1 }
                .Select(path => this.Sender.FindByPath(path)?.BehaviorInstance as Carriage)
                .Where(carriage => carriage != null)
                .ToArray();

            this.Sender.Foreach(delegate(BasicObject o)
            {
                if (this.flyTemplate == null && (o as VisualObject)?.BehaviorInstance is Fly)
                {
                    this.flyTemplate = o as VisualObject;
                }
            });
            this.flyTemplate?.Remove();

            this.sandwichesLeft = this.Options.TomatoCheeseSandwiches + this.Options.CheeseCucumberSandwiches + this.Options.TomatoCheeseSauceSandwiches;
        }

        public void Update(UpdateArgs e)
        {
            if (this.sandwichesLeft <= 0)
            {
                return;
            }

            var second = (int)this.time;
            this.time += e.Time;
            if ((int)this.time > second)
            {
                this.Options.SetTime?.Rise(this.Sender, new Dictionary<string, object> { { "time", (int)this.time } });
            }

            if (!this.skipOffered && this.time >= this.Options.OfferSkipDelay)
            {
                this.skipOffered = true;
                this.Options.OfferSkipScene?.Rise(this.Sender);
            }

            this.SpawnFly();
        }

        /// <summary>
        /// A new fly, while there are fewer than MaxFlyCount, goes for a carriage that no fly has
        /// spoilt or is after; it appears between FlyMinX and FlyMaxX at FlyBaseY.
        /// </summary>
        private void SpawnFly()
        {
            if (this.flyTemplate == null || this.flies.Count >= this.Options.MaxFlyCount)
            {
                return;
            }

            var target = this.carriages
                .FirstOrDefault(carriage => !carriage.Damaged && !this.flies.Any(fly => (fly.BehaviorInstance as Fly).TargetOfAttack == carriage));
            if (target == null)
            {
                return;
            }

            var flyObject = this.flyTemplate.AddClone();
            flyObject.SetParent(target.Sender);
            flyObject.AbsolutePosition = new Vector(MathF.Random(this.Options.FlyMinX, this.Options.FlyMaxX), this.Options.FlyBaseY);
            flyObject.ImmediateRiseTransformChanged();
            (flyObject.BehaviorInstance as Fly).TargetOfAttack = target;
            this.flies.Add(flyObject);
        }

        public void RemoveFly(VisualObject fly)
        {
            this.flies.Remove(fly);
        }

        /// <summary>
        /// Drops <paramref name="garnish"/> onto the sandwich of the carriage nearest below it, where
        /// it stays. A sandwich whose cutlet is still there is made; the last one finishes the scene.
        /// </summary>
        public async Task EjectGarnish(VisualObject garnish)
        {
            var start = garnish.AbsolutePosition;
            var carriage = this.carriages.OrderBy(c => System.Math.Abs(c.Sender.AbsolutePosition.X - start.X)).First();
            var bread = carriage.Sender.FindObjectByName("breadComplex") ?? carriage.Sender;

            garnish.TranslateAnimation.SetTranslate(new Vector(bread.AbsolutePosition.X, bread.AbsolutePosition.Y, start.Z), this.dropDuration);
            await garnish.TranslateAnimation.StartAsync();

            var landed = garnish.AbsolutePosition;
            garnish.SetParent(bread);
            garnish.AbsolutePosition = landed;
            garnish.ImmediateRiseTransformChanged();

            if (carriage.Damaged || this.sandwichesLeft <= 0)
            {
                return;
            }

            this.bonusNumber += 5;
            this.sandwichesLeft--;
            if (this.sandwichesLeft == 0)
            {
                this.Options.OnFinishScene?.Rise(this.Sender, new Dictionary<string, object>
                {
                    { "lostCutlets", this.numberOfLostCutlets },
                    { "bonus", this.bonusNumber }
                });
            }
        }
    }
}
