/*
 * Shared options of the gun-carrying static enemy that add the AllowFire switch; when options are
 * synchronized, the gun and ammo objects are visible only if firing is allowed.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    [GenerateBooster]
    public class StaticEnemyWithGunBehaviorSharedOptions : BasicPrefabBehaviorOptions<StaticEnemyWithGunBehaviorInternalOptions>
    {
        #region Fields

        /// <summary>
        /// should enemy be able to fire?
        /// </summary>
        public bool AllowFire {get; set;}

        public override void OnSynchronizeOptions(IPrefabContext context)
        {
            // Either object may be unset, so each one is checked for null before it is toggled.
            if (InternalOptions.Gun != null)
                InternalOptions.Gun.Visible = AllowFire;
            if (InternalOptions.Ammo != null)
                InternalOptions.Ammo.Visible = AllowFire;
        }

        #endregion
    }
}
