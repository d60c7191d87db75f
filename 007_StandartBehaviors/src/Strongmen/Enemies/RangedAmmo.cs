/*
 * A projectile object for a ranged enemy. The constructor finds its idle and impact animations and
 * hooks a collision handler; Spawn shows and launches it; Update pins its rotation. On collision,
 * the idle animation stops and the impact animation plays once, then hides the object. A player
 * hit raises a damage event and invokes OnDamaged.
 */
using System;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Physics.Portable;
using Fixture = Moon.Framework.Objects.Models.Components.Physics.Fixture;

namespace StandartBehaviors.Strongmen.Enemies
{
    public class RangedAmmo
    {
        public RangedAmmo(Skeleton skeleton, VisualObject vo, string animIdle, string animBoom)
        {
            _sender = vo;
            _skeleton = skeleton;
            // An empty name, or a name with no matching animation, leaves the field null; every
            // later use checks for null.
            if (!string.IsNullOrEmpty(animIdle))
                _idle = vo.Components.OfType<Moon.Framework.Objects.Models.Components.Animations.BasicAnimation>().FirstOrDefault(a => a.Name == animIdle);
            if (!string.IsNullOrEmpty(animBoom))
                _boom = vo.Components.OfType<Moon.Framework.Objects.Models.Components.Animations.BasicAnimation>().FirstOrDefault(a => a.Name == animBoom);

            var body = vo.PhisicalBody;
            body.OnCollision += delegate(MoonFixture a, MoonFixture b, MoonContact contact)
            {
                if (_idle != null)
                    _idle.Stop();

                if (_boom != null)
                {
                    _boom.Circled = false;
                    _boom.StartAsync().Callback = delegate
                    {
                        vo.Visible = false;
                    };
                }

                var userDataA = (a.UserData as Fixture);
                // If a's user data is not a Fixture named knifeFixture, b is taken as the knife
                // without being checked; the other fixture is the one that was hit.
                var knife = (userDataA != null && userDataA.Name == "knifeFixture") ? a : b;
                var other = ((object)knife == a) ? b : a;

                knife.CollisionGroup = MoonCollisionGroup.None;

                if (other.GetObjectCategory() == ObjectCategory.Player)
                {
                    // The event name is the owning prefab's name, or the skeleton's name when it
                    // has no Prefab parent, plus _ranged_ammo; for example, Archer becomes
                    // Archer_ranged_ammo.
                    var name = _skeleton.GetParent<Prefab>()?.Name ?? _skeleton.Name;
                    _skeleton.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerDamageContact(name + _rangedAmmoString));
                    OnDamaged?.Invoke(null, EventArgs.Empty);
                }

                return true;
            };
        }

        public void Spawn(float scaleX)
        {
            _sender.Visible = true;
            // The horizontal speed has the opposite sign to scaleX: scaleX -1 gives (10, 2), while
            // scaleX 1 or 0 gives (-10, 2).
            _sender.PhisicalBody.LinearVelocity = (scaleX < 0f) ? new Vector(10f, 2f) : new Vector(-10f, 2f);

            if (_idle == null)
                return;

            _idle.Circled = true;
            _idle.Start();
        }

        public void Update(float rotation)
        {
            // Zeroing the spin and setting the rotation on each call keeps physics from turning
            // the projectile away from the caller's angle.
            _sender.PhisicalBody.AngularVelocity = 0f;
            _sender.PhisicalBody.Rotation = rotation;
        }

        public EventHandler OnDamaged;
        private static string _rangedAmmoString = "_ranged_ammo";
        private readonly VisualObject _sender;
        private Skeleton _skeleton;
        private Moon.Framework.Objects.Models.Components.Animations.BasicAnimation _idle;
        private Moon.Framework.Objects.Models.Components.Animations.BasicAnimation _boom;
    }
}
