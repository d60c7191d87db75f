namespace StandartBehaviors.Strongmen.CameraBehaviors
{
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;

    /// <summary>
    /// Editor-facing settings for the level-selection camera scroller; the string properties name
    /// variables, not values.
    /// </summary>
    [Moon.Framework.Core.GenerateBooster]
    public class CameraScrollerBehaviorOptions : BehaviorOptions
    {
        /// <summary>
        /// Gets or sets расстояние слева.
        /// </summary>
        public float DistanceLeft { get; set; }

        /// <summary>
        /// Gets or sets расстояние справа.
        /// </summary>
        public float DistanceRight { get; set; }

        /// <summary>
        /// Gets or sets расстояние сверху.
        /// </summary>
        public float DistanceTop { get; set; }

        /// <summary>
        /// Gets or sets расстояние снизу.
        /// </summary>
        public float DistanceBottom { get; set; }

        /// <summary>
        /// Gets or sets имя переменной названия уровней объектов
        /// </summary>
        public string VariableLevelName { get; set; }

        /// <summary>
        /// Gets or sets имя переменной локальных названий уровней объектов
        /// </summary>
        public string LocalVariableLevelName { set; get; }

        /// <summary>
        /// Gets or sets имя переменной локальных названий статуса уровня объектов
        /// </summary>
        public string LocalVariableLevelLocked { set; get; }

        /// <summary>
        /// Gets or sets имя переменной предыдущего уровня
        /// </summary>
        public string VariablePrevLevel { get; set; }

        /// <summary>
        /// Gets or sets имя переменной следующего уровня
        /// </summary>
        public string VariableNextLevel { get; set; }

        /// <summary>
        /// Gets or sets событие на завершение пути.
        /// </summary>
        [Moon.Framework.Engine.StaticSerialization.MoonUrl]
        public Moon.Framework.Objects.Models.Events.Event CompleatePath { get; set; }

        /// <summary>
        /// Gets or sets событие на выбор уровня с помощью геймпада.
        /// </summary>
        [Moon.Framework.Engine.StaticSerialization.MoonUrl]
        public Moon.Framework.Objects.Models.Events.Event GamepadSelectionChanged { get; set; }

        /// <summary>
        /// Defaults to "Hero" when the options do not set a focus object name.
        /// </summary>
        private string _heroObjectName = "Hero";

        /// <summary>
        /// Gets or sets имя объекта, на которым сфокусирована камера
        /// </summary>
        public string HeroObjectName
        {
            get
            {
                return _heroObjectName;
            }

            set
            {
                _heroObjectName = value;
            }
        }

        /// <summary>
        /// Gets or sets объект-источник звука
        /// </summary>
        [Moon.Framework.Core.MoonTypeEditor("CustomVisualObject")]
        [Moon.Framework.Core.MoonTypeConverter("CustomObject")]
        public Dummy SoundSourcePath { get; set; }

        /// <summary>
        /// Слой, на котором добавлять пройденый путь
        /// </summary>
        public string LayerWithProgress { get; set; }

    }
}
