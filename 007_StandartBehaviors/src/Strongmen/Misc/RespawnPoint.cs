/*
 * Marks a Dummy as a player respawn point by giving it the public RespawnPointsTag on load, so
 * lookups can use the same constant.
 */
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Misc
{
  #region Behavior
  public class RespawnPoint : Behavior<Dummy>,
    ILoadBehavior
  {
    public const string RespawnPointsTag = "_player_respawn_point";

    public void Load(Moon.Framework.Objects.LoadArgs e)
    {
      Sender.AddTags(RespawnPointsTag);
    }
  }
  #endregion
}
