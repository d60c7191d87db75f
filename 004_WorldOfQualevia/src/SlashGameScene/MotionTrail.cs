/*
 * Wraps one Trail for a mesh sprite. SlashGame pools the trail through GetTrail, advances it each
 * frame, and then calls UpdateMesh to copy the trail's meshes onto the sprite and refresh its
 * transform.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.Trail;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace WorldOfQualevia.SlashGameScene
{
    public class MotionTrail : Behavior<MeshSpriteItem, MotionTrailShared>, ILoadBehavior
    {
        Trail _trail = new Trail();

        public Trail GetTrail()
        {
            return _trail;
        }

        public void Load(LoadArgs e)
        {
            _trail.Z = -5f;
        }

        public void UpdateMesh()
        {
            Sender.OverrideMesh = _trail.GetRenderMeshes();
            Sender.ImmediateRiseTransformChanged();
        }
    }
}
