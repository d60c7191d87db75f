/*
 * Declares a camera contract: SetPlayerPosition passes a position, top and bottom hints and a
 * reverse flag, and Update advances it by a time delta.
 */
using Moon.Framework.Mathematics;

namespace StandartBehaviors.Strongmen.Player
{
    public interface ICameraLerpController
    {
        void SetPlayerPosition(Vector playerPosition, float topHint, float bottomHint, bool reverse);

        void Update(float delta);
    }
}
