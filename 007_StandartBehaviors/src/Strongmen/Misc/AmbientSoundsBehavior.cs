/*
 * Wraps each Dummy item of the prefab in an AmbientSound on load, then passes the update time to
 * every one of them each frame.
 */
namespace StandartBehaviors.Strongmen.Misc
{
    using System.Linq;

    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Models.Entities;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Objects.Models.Scripting;

    public class AmbientSoundsBehavior : PrefabBehavior<AmbientSoundsBehaviorSharedOptions>, ILoadBehavior, IUpdateBehavior
    {
        private AmbientSound[] _sounds;

        public void Load(LoadArgs e)
        {
            this._sounds = this.PrefabContext.PrefabItems.OfType<Dummy>().Select(o => new AmbientSound(o)).ToArray();
        }

        public void Update(UpdateArgs e)
        {
            // Load must run before this, since _sounds stays null until then.
            for (var i = 0; i < this._sounds.Length; i++)
                this._sounds[i].Update(e.Time);
        }
    }
}
