/*
 * Shows how many coins were picked up in the current level and publishes where the coin icon sits
 * on screen. Load zeroes the count and subscribes to scene events. Each coin-picked event then
 * adds one, copies the total into SharedData.LevelCoinsCount and refreshes the text. Update
 * broadcasts the icon's absolute position every frame through the shared Default event instance.
 */
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Gui
{
    public class GuiCoinsBehavior : PrefabBehavior<GuiCoinsBehaviorSharedOptions>, IBehaviorEventListener<EventDataCoinPicked>, ILoadBehavior, IUpdateBehavior
    {
        public int Score;
        
        public void EventRised(BehaviorEventArgs<EventDataCoinPicked> data)
        {
            Score++;
            SharedData.LevelCoinsCount = Score;
            UpdateText();
        }

        public void UpdateText()
        {
            Options.InternalOptions.Text.Text = Score.ToString();
            Options.InternalOptions.Text.RiseChanged();
        }
        
        public void Load(Moon.Framework.Objects.LoadArgs e)
        {
            Score = 0;
            SharedData.LevelCoinsCount = 0;
            Package.CurrentScene.BehaviorEventsManager.AddEventListener(this);
            UpdateText();
        }

        public void Update(UpdateArgs e)
        {
            EventDataGuiCoinPosition.Default.Position = Options.InternalOptions.Image.AbsolutePosition;
            Package.CurrentScene.BehaviorEventsManager.RiseEvent(EventDataGuiCoinPosition.Default);
        }
    }
}
