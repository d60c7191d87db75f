/*
 * Drives the squirrel NPC. On load it takes SquirrelOptions from the animator's native data and
 * then builds the controller, whose constructor reads the run animation name from them, so the
 * order in Load matters. Each frame it updates the animation and then the controller.
 * FindAnimation resolves animations by name inside the animator, and PhisicalWorld exposes the
 * scene's physics world.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.Helpers;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Physics.Portable;
using Moon.Framework.Script.Definitions;
using Moon.PlatformSolutions;
using SoundController = StandartBehaviors.Strongmen.Npc.Roma.SoundController;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    public class SquirrelBehavior : PrefabBehavior<SquirrelBehaviorSharedOptions>, IUpdateBehavior, ILoadBehavior, IBehaviorAnimationContainer
    {
        public SquirrelOptions SquirrelOptions;
        public SquirrelController Controller;
		
	    public Moon.Framework.Physics.Portable.MoonWorld PhisicalWorld
		{
			get { return Scene.GetWorld(); }
        }

        public void Update(UpdateArgs e)
        {
            UpdateAnimation();
			Controller.Update();
        }

        public void Load(LoadArgs e)
        {
            SquirrelOptions = Options.InternalOptions.Animator.NativeDataModel as SquirrelOptions;
            Controller = new SquirrelController(this);
        }

        public Moon.Framework.Objects.Models.Components.Animations.BasicAnimation FindAnimation(string name)
        {
            return Options.InternalOptions.Animator.FindComponent<BasicAnimation>(name);
        }
    }

}
