/*
 * Per-prefab options for an animal: its animator object, a horizontal velocity, a fixture radius
 * and a dummy used as a sound source. In the editor it draws a red circle of FixtureRadius around
 * the object's absolute position, so the radius is visible while editing.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using Moon.Framework.Core;
    using Moon.Framework.Engine.Graphics.GraphicsCanvas;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;

    [GenerateBooster]
    public class AnimalBehaviorInternalOptions : PrefabInternalOptions, IEditorRender
    {
        /// <summary>
        /// Defaults are a radius of 32 and a velocity of 2 until set in the editor.
        /// </summary>
        private float _fixtureRadius = 32;
        private float _velocity = 2;

        public static ISetterListener listener = null;

        /// <summary>
        /// The animator carries an AnimalOptions as native data, which supplies the run and idle
        /// animation names the controller reads.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonNativeData(typeof(AnimalOptions))]
        public VisualObject Animator
        {
            get; set;
        }


        public float Velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        public float FixtureRadius
        {
            get { return _fixtureRadius; }
            set { _fixtureRadius = value; }
        }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSource { get; set; }

        public void EditorRender(EditorRenderArgs e)
        {
            e.Canvas.DrawCircle(Color.Red, e.Sender.AbsolutePosition, this.FixtureRadius);
        }

        public static void OnSetAnimator(object instance, object value)
        {
            
        }
    }
}
