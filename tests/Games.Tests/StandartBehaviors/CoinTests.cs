using Moon.Framework.Mathematics;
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
        private readonly TextItem _text = new TextItem { Name = "coins" };

        public CoinTests()
        {
            var gui = _stage.Add<Dummy>("gui_coins", new Vector(0, 300));
            gui.Childs.Add(_text);
            _stage.Attach(gui, new GuiCoinsBehavior(), new GuiCoinsBehaviorSharedOptions
            {
                InternalOptions = new GuiCoinsBehaviorInternalOptions { Text = _text, Image = gui }
            });
        }

        private Dummy Coin(Vector position)
        {
            var coin = _stage.Add<Dummy>("coin", position);
            var animations = new Dummy { NativeDataModel = new BasicPowerUpAnimationOptions { AnimationNameIdle = "spin" } };
            coin.Childs.Add(animations);
            Stage.Animation(animations, "spin", 0.5f);
            _stage.Attach(coin, new CoinBehavior(), new CoinBehaviorSharedOptions
            {
                InternalOptions = new CoinBehaviorInternalOptions { AnimationsContatainerObject = animations, SensorRadius = 16 }
            });
            return coin;
        }

        [Fact]
        public void CoinThePlayerTouchesIsCountedOnce()
        {
            var player = _stage.Player(new Vector(-200, 0));
            var coin = Coin(Vector.Empty);
            _stage.Frames(3);
            Assert.Equal("0", _text.Text);

            player.AbsolutePosition = new Vector(10, 0);
            _stage.Frames(60);

            Assert.Equal("1", _text.Text);
            Assert.Equal(1, SharedData.LevelCoinsCount);
            Assert.False(coin.Visible);
        }
    }
}
