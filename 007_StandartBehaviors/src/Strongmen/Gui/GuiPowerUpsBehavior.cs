/*
 * Keeps a row of slots showing which magnet and superpower effects are active. Load clones a
 * template sprite into a fixed number of hidden slots spaced along X and subscribes to the
 * activation and deactivation events. Those events add or remove a sprite name, keeping occupied
 * slots packed at the front. Update publishes the position of the next free slot each frame and
 * needs Slots, which Load creates.
 */
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Gui
{
    public class GuiPowerUpsBehavior : PrefabBehavior<GuiPowerUpsBehaviorSharedOptions>, ILoadBehavior, IUpdateBehavior, IBehaviorEventListener<EventDataMagnetActivated>, IBehaviorEventListener<EventDataMagnetDeactivated>, IBehaviorEventListener<EventDataSuperpowerActivated>, IBehaviorEventListener<EventDataSuperpowerDeactivated>
    {
        public SpriteItem[] Slots;

        private readonly EventDataPowerUpSlotPosition _eventDataPowerUpSlotPosition =
            new EventDataPowerUpSlotPosition();

        public void Load(Moon.Framework.Objects.LoadArgs e)
        {
            Slots = new SpriteItem[Constants.PowerUpsGuiSlots];
            for (var i = 0; i < Constants.PowerUpsGuiSlots; i++)
            {
                // A clone that is not a SpriteItem is stored as null and skipped by the
                // positioning step.
                Slots[i] = Options.InternalOptions.SlotBase.AddClone() as SpriteItem;
                var slot = Slots[i];
                if (slot != null)
                {
                    // Slot i sits i steps further along X than the template; with the default step
                    // of 50 and the template at X 100, slot 2 lands at X 200.
                    slot.Transform.PositionX = Options.InternalOptions.SlotBase.Transform.PositionX + i * Options.InternalOptions.SlotsStep;
                    slot.Visible = false;
                    slot.RiseChanged();
                }
            }

            Options.InternalOptions.SlotBase.Visible = false;
            Package.CurrentScene.BehaviorEventsManager.AddEventListener(this);
        }

        /// <summary>
        /// Count of occupied slots: entries 0 to ActualSlot-1 hold active names in activation
        /// order, and ActualSlot is also the index of the next free slot.
        /// </summary>
        public int ActualSlot;

        public void Update(UpdateArgs e)
        {
            // When every slot is taken, no position event is raised.
            if (ActualSlot >= Slots.Length)
            {
                return;
            }

            _eventDataPowerUpSlotPosition.Position = Slots[ActualSlot].AbsolutePosition;
            Package.CurrentScene.BehaviorEventsManager.RiseEvent(_eventDataPowerUpSlotPosition);
        }

        public void ActivateSlot(string name)
        {
            // A name already shown is ignored, so a repeated activation does not add a second
            // icon.
            for (var i = 0; i < ActualSlot; i++)
            {
                if (Slots[i].SpriteImage == name)
                {
                    return;
                }
            }

            if (ActualSlot < Constants.PowerUpsGuiSlots)
            {
                Slots[ActualSlot].Visible = true;
                Slots[ActualSlot].SpriteImage = name;
                Slots[ActualSlot].RiseChanged();
                ActualSlot++;
            }
        }

        public void DeactivateSlot(string name)
        {
            var index = -1;
            for (var i = 0; i < ActualSlot; i++)
            {
                if (Slots[i].SpriteImage == name)
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0)
            {
                // Later names move one place left to close the gap, then the last occupied slot is
                // hidden; with A, B, C showing, removing B leaves A, C and a hidden third slot. A
                // name that is not found changes nothing.
                for (var i = index; i < ActualSlot - 1; i++)
                {
                    Slots[i].SpriteImage = Slots[i + 1].SpriteImage;
                }

                Slots[ActualSlot - 1].Visible = false;
                ActualSlot--;
            }
        }

        public void EventRised(BehaviorEventArgs<EventDataMagnetActivated> data)
        {
            ActivateSlot(data.Data.SlotName);
        }

        public void EventRised(BehaviorEventArgs<EventDataMagnetDeactivated> data)
        {
            DeactivateSlot(data.Data.SlotName);
        }

        public void EventRised(BehaviorEventArgs<EventDataSuperpowerActivated> data)
        {
            ActivateSlot(data.Data.SlotName);
        }

        public void EventRised(BehaviorEventArgs<EventDataSuperpowerDeactivated> data)
        {
            DeactivateSlot(data.Data.SlotName);
        }
    }
}
