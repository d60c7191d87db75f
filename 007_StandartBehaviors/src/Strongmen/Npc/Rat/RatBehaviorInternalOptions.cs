/*
 * Editor settings for the rat prefab: the sprite whose native data is RatOptions, a speed
 * defaulting to 2, a fixture radius defaulting to 32 and a sound source dummy. RatBehavior sizes
 * its circle fixture from FixtureRadius, RatStateRun applies Velocity, and EditorRender draws the
 * fixture radius as a red circle at the prefab's position.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Npc.Rat
{
    public class RatBehaviorInternalOptions : PrefabInternalOptions, IPrefabOptionsEditorRender
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonNativeData(typeof(RatOptions))]
        public SpriteItem RatObject { get; set; }

        private float _fixtureRadius = 32;

        public float Velocity { get { return _velocity; } set { _velocity = value; } }

        private float _velocity = 2;

        public float FixtureRadius { get { return _fixtureRadius; } set { _fixtureRadius = value; } }


        public void EditorRender(PrefabOptionsEditorRenderArgs e)
        {
            e.Canvas.DrawCircle(Color.Red, e.Context.AbsolutePosition, FixtureRadius);
        }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Dummy SoundSource { get; set; }
    }
}
