/*
 * Holds the editable options of a power-up prefab: an animation container object, a sound source
 * dummy and a sensor radius. When the prefab options editor renders, it draws a yellow circle of
 * that radius at the context's absolute position, then calls an overridable hook for subclasses.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class BasicPowerUpInternalOptions : PrefabInternalOptions, IPrefabOptionsEditorRender
    {

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        [MoonNativeData(typeof(BasicPowerUpAnimationOptions))]
        public VisualObject AnimationsContatainerObject { get; set; }

        /// <summary>
        /// Starts at 32 until set and is only read here by the editor circle.
        /// </summary>
        private float _sensorRadius = 32;
        public float SensorRadius { get { return _sensorRadius; } set { _sensorRadius = value; } }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Dummy SoundSource { get; set; }

        public void EditorRender(PrefabOptionsEditorRenderArgs e)
        {
            e.Canvas.DrawCircle( Color.Yellow, e.Context.AbsolutePosition, SensorRadius);
            // The hook runs after the circle is drawn, so subclasses add to it rather than replace
            // it.
            OnEditorRender(e);
        }

        public virtual void OnEditorRender(PrefabOptionsEditorRenderArgs e)
        {
        }
    }
}
