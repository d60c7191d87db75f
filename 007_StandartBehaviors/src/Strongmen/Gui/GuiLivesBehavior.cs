/*
 * Turns the player's health into three life icons and reports where the last filled icon is. Each
 * frame Update reads the health event, picks a band from its value, swaps each sprite between its
 * empty and filled image, and raises a position event.
 */
using System.Linq;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Gui
{
    public class GuiLivesBehavior : PrefabBehavior<GuiLivesBehaviorSharedOptions>, IUpdateBehavior
    {
        /// <summary>
        /// The filled image is the name of the sprite's second component and the empty image the
        /// name of its first, so each life sprite needs at least two components; LINQ First throws
        /// on an empty sequence.
        /// </summary>
        public void SetLive(SpriteItem sprite, bool fill)
        {
            sprite.SpriteImage = fill ? sprite.Components.Skip(1).First().Name : sprite.Components.First().Name;
        }
        
        private EventDataGuiLivesPosition _eventDataGuiLivesPosition = new EventDataGuiLivesPosition();

        public void Update(UpdateArgs e)
        {
            var healthEvent = Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataPlayerHealth>(this);
            // A null result ends the frame early, so neither the icons nor the position event
            // change that frame.
            if (healthEvent == null)
            {
                return;
            }
            if (healthEvent.Health > 0.99f)
            {
                SetLive(Options.InternalOptions.Live0, true);
                SetLive(Options.InternalOptions.Live1, true);
                SetLive(Options.InternalOptions.Live2, true);
                _eventDataGuiLivesPosition.Position = Options.InternalOptions.Live2.AbsolutePosition;
            }
            else if (healthEvent.Health > 0.99f - Constants.HealthIncrement)
            {
                SetLive(Options.InternalOptions.Live0, true);
                SetLive(Options.InternalOptions.Live1, true);
                SetLive(Options.InternalOptions.Live2, false);
                _eventDataGuiLivesPosition.Position = Options.InternalOptions.Live1.AbsolutePosition;
            }
            else if (healthEvent.Health > 0.99f - Constants.HealthIncrement * 2)
            {
                SetLive(Options.InternalOptions.Live0, true);
                SetLive(Options.InternalOptions.Live1, false);
                SetLive(Options.InternalOptions.Live2, false);
                _eventDataGuiLivesPosition.Position = Options.InternalOptions.Live0.AbsolutePosition;
            }
            else
            {
                // With no life left the reported position stays at the first icon.
                _eventDataGuiLivesPosition.Position = Options.InternalOptions.Live0.AbsolutePosition;
                SetLive(Options.InternalOptions.Live0, false);
                SetLive(Options.InternalOptions.Live1, false);
                SetLive(Options.InternalOptions.Live2, false);
            }

            Package.CurrentScene.BehaviorEventsManager.RiseEvent(_eventDataGuiLivesPosition);
        }
    }
}
