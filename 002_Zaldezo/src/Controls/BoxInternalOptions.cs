/*
 * Editable prefab options for a box: scene objects for the animator, the number text and a sound
 * anchor, plus two float distances. The class is declared as IAnimatorOptions, and the animator
 * property carries BoxAnimatorOptions as its native data.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace Zaldezo.Controls
{
    [GenerateBooster]
    public class BoxInternalOptions : PrefabInternalOptions, IAnimatorOptions
    {
        /// <summary>
        /// Edited and converted as a custom visual object, with BoxAnimatorOptions attached as its
        /// native data.
        /// </summary>
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        [MoonNativeData(typeof (BoxAnimatorOptions))]
        public VisualObject Animator
        {
            get;
            set;
        }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public TextItem NumberText
        {
            get;
            set;
        }
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Dummy SoundPut
        {
            get;
            set;
        }

        /// <summary>
        /// Plain float values with no range checks of their own.
        /// </summary>
        public float PickupDistance
        {
            get;
            set;
        }

        public float ActivationRadius
        {
            get;
            set;
        }

    }
}
