/*
 * Scene update object that passes each frame's time delta to the OnUpdate handler, with a null
 * sender, while it is registered. Start adds it to the scene's update list and Stop removes it;
 * Package returns null, so it carries no data package.
 */
using System;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    internal class InterminableTimer : BasicObject
    {
        public override DataPackage Package
        {
            get
            {
                return null;
            }
        }

        public InterminableTimer(BasicScene scene)
        {
            _scene = scene;
        }

        public EventHandler<float> OnUpdate;

        private readonly BasicScene _scene;

        public override void Update(float timeDelta)
        {
            // With no handler attached, updates are ignored.
            if (OnUpdate != null)
            {
                OnUpdate(null, timeDelta);
            }
        }

        public void Stop()
        {
            _scene.RemoveUpdateObject(this);
        }

        public void Start()
        {
            _scene.AddUpdateObject(this);
        }
    }
}
