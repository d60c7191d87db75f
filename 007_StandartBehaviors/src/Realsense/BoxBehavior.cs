/*
 * Detaches the visual children of a prefab object when it loads, so each one sits directly on the
 * object's layer with its own collider; Respawn, Update and both option classes have empty bodies.
 */
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Realsense
{
    public class BoxBehavior : PrefabBehavior<BoxBehaviorSharedOptions>, ILoadBehavior, IUpdateBehavior
    {
        public void ExtractChild(VisualObject child)
        {
            // The world position is read before the move and written back after it, so the child
            // stays at the same world spot once it hangs off the layer instead of Sender.
            var worldPos = child.AbsolutePosition;

            Sender.RemoveObject(child);
            Sender.GetLayer().AddObject(child);
            child.AbsolutePosition = worldPos;
            child.CreateCollider();
        }

        public void Load(LoadArgs e)
        {
            // Childs is copied to an array because ExtractChild removes entries from it during the
            // loop.
            foreach (var child in Sender.Childs.ToArray())
            {
                // A child that is not a VisualObject is left in place.
                if (child is VisualObject visualChild)
                    ExtractChild(visualChild);
            }
            
        }


        public void Respawn()
        {

        }

        public void Update(UpdateArgs e)
        {

        }
    }

    public class BoxBehaviorSharedOptions: PrefabBehaviorOptions<BoxBehaviorInternalOptions>
    {
        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }
    }

    public class BoxBehaviorInternalOptions : PrefabInternalOptions
    {
        public VisualObject Entity { get; set; }
    }
}
