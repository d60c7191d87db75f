/*
 * Editor-configurable settings for one bird prefab: the visual object whose native data is a
 * BirdOptions, a velocity defaulting to 2, a player sensor radius defaulting to 200, a sound
 * source dummy and a trajectory. EditorRender draws the sensor radius as a yellow circle around
 * the prefab so the range is visible while editing.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Npc.Bird
{
    [GenerateBooster]
    public class BirdBehaviorInternalOptions : PrefabInternalOptions, IPrefabOptionsEditorRender
    {
        [MoonNativeData(typeof(BirdOptions))]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualObject BirdObject { get; set; }

        public float Velocity { get { return _velocity; } set { _velocity = value; } }

        private float _velocity = 2;

        public float PlayerSensorRadius { get { return _playerSensorRadius; } set { _playerSensorRadius = value; } }

        private float _playerSensorRadius = 200;

        public void EditorRender(PrefabOptionsEditorRenderArgs e)
        {
            e.Canvas.DrawCircle(Color.Yellow, e.Context.AbsolutePosition, PlayerSensorRadius);
        }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSource { get; set; }

        public Trajectory Trajectory { get; set; }
    }
}
