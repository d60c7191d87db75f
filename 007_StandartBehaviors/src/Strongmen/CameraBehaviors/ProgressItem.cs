/*
 * Pairs a scene render item with a float value.
 */
using Moon.Framework.Objects.Models.Scenes;

namespace StandartBehaviors.Strongmen.CameraBehaviors
{
    public class ProgressItem
    {
        public SceneRenderItem Item;

        public float Value;
    }
}
