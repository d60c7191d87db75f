/*
 * Checks that a coin the player touches is counted once, both by the coin GUI and in SharedData,
 * and is then hidden. Each test builds its own Stage with the coin counter GUI, and each coin gets
 * a sensor radius of 16.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Gui;
using StandartBehaviors.Strongmen.PowerUps;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class CoinTests
    {
        private readonly Stage _stage = new Stage();
        private readonly TextItem _text;

        public CoinTests()
        {
            var gui = _stage.Create("StandartBehaviors.Strongmen.Gui.GuiCoinsBehavior", new Vector(0, 300));
            _text = Stage.Options<GuiCoinsBehaviorSharedOptions>(gui).InternalOptions.Text;
        }

        private VisualObject Coin(Vector position)
        {
            var coin = _stage.Create("StandartBehaviors.Strongmen.PowerUps.CoinBehavior", position);
            Stage.Options<CoinBehaviorSharedOptions>(coin).InternalOptions.SensorRadius = 16;
            return coin;
        }

        [Fact]
        public void CoinThePlayerTouchesIsCountedOnce()
        {
            // The player starts 200 units away, outside the 16-unit sensor, so the counter stays
            // at 0.
            var player = _stage.Player(new Vector(-200, 0));
            var coin = Coin(Vector.Empty);
            _stage.Frames(3);
            Assert.Equal("0", _text.Text);

            // At (10,0) the player is 10 units from the coin at the origin, inside its sensor; 60
            // frames must still count the coin only once.
            player.AbsolutePosition = new Vector(10, 0);
            _stage.Frames(60);

            Assert.Equal("1", _text.Text);
            Assert.Equal(1, SharedData.LevelCoinsCount);
            Assert.False(coin.Visible);
        }
    }
}
