/*
 * Holds the settings read by CameraScrollBehavior as read-only properties over private fields.
 * They cover the optional start and stop events, the GUI visibility script name, the button paths,
 * the step size, the durations and the bound mode for each side. The field initializers match the
 * MoonDefaultValue strings. The animator list and each AnimatorOptions' animation-name list are
 * exposed through IDynamicProperties, with GetProperty delegating to the list implementations.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace TorneVio.CameraScroll
{
    [GenerateBooster]
    public class CameraScrollShared : BehaviorOptions, IDynamicProperties
    {
        /// <summary>
        /// Both default to CameraBounds, the first member, so by default the limits keep the whole
        /// camera view inside MinX/MaxX.
        /// </summary>
        private CameraBoundsMode _cameraLeftBoundMode;
        private CameraBoundsMode _cameraRightBoundsMode;

        public CameraBoundsMode CameraLeftBoundMode => _cameraLeftBoundMode;

        public CameraBoundsMode CameraRightBoundsMode => _cameraRightBoundsMode;

        /// <summary>
        /// May be null; the behavior raises them with ?. so unset events are skipped.
        /// </summary>
        private Event _onStart;
        private Event _onStop;

        private string _guiButtonsVisibilityScript = "GUI_Button.showHide";
        private string _guiButtonLeftPath = @"DefaultLayer\buttonLeft";
        private string _guiButtonRightPath = @"DefaultLayer\buttonRight";
        /// <summary>
        /// Step size per press and also the divisor when scaling time, so a full unclamped step
        /// takes exactly Duration.
        /// </summary>
        private float _offsetX = 250.0f;
        private float _duration = 1.0f;
        private float _buttonsAnimationDuration = 0.3F;

        [MoonUrl]
        public Event OnStart => _onStart;

        [MoonUrl]
        public Event OnStop => _onStop;

        [MoonDefaultValue("\"GUI_Button.showHide\"")]
        public string GuiButtonsVisibilityScript => _guiButtonsVisibilityScript;

        [MoonDefaultValue(@"""DefaultLayer\buttonLeft""")]
        public string GuiButtonLeftPath => _guiButtonLeftPath;

        [MoonDefaultValue(@"""DefaultLayer\buttonRight""")]
        public string GuiButtonRightPath => _guiButtonRightPath;

        [MoonDefaultValue("250.0f")]
        public float OffsetX => _offsetX;

        [MoonDefaultValue("1.0f")]
        public float Duration => _duration;

        [MoonDefaultValue("0.3f")]
        public float ButtonsAnimationDuration => _buttonsAnimationDuration;

        [MoonBrowsable(false)]
        public AnimatorOptions[] Animators => _animatorsList.ListItems;

        [MoonBrowsable(false)]
        public int Count => _animatorsList.Count;

        /// <summary>
        /// Backs both Animators and Count; each entry becomes one SkeletonAnimator at Load.
        /// </summary>
        private readonly ListImplementation<AnimatorOptions> _animatorsList =
            new ListImplementation<AnimatorOptions>("animator", new MoonBrowsableAttribute(true),
                new MoonTypeConverterAttribute("ClassCreater"));

        public IDynamicProperty GetProperty(int index) => _animatorsList.GetProperty(index);
    }

    [GenerateBooster]
    public class AnimatorOptions : IDynamicProperties
    {
        private string _objectPath;

        [MoonTypeEditor("VisualObjectPath")]
        public string ObjectPath => _objectPath;

        /// <summary>
        /// Name of the SoundComponent to play; if it is not found, the animator logs a warning and
        /// runs silently.
        /// </summary>
        private string _sooundConponent;
        public string SoundConponent => _sooundConponent;

        /// <summary>
        /// At least one of these names must resolve on the object, or the SkeletonAnimator
        /// constructor throws.
        /// </summary>
        private readonly StringsListImplementation _animationsList =
            new StringsListImplementation("animationName", new MoonUrlAttribute());

        [MoonBrowsable(false)]
        public string[] Animations => _animationsList.StringsListItems;

        [MoonBrowsable(false)]
        public int Count => _animationsList.Count;

        public IDynamicProperty GetProperty(int index) => _animationsList.GetProperty(index);
    }
}
