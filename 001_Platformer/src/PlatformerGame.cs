using System;
using System.IO;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// The game: a 1280x720 window holding the screen stack, which starts with the background
    /// and the intro.
    /// </summary>
    class PlatformerGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public PlatformerGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // The stats must exist before any menu or gameplay screen is built.
            PublicStats.InitStats();

            // Saves go to a folder in the user's data folder.
            Global.SaveDevice = new FolderSaveDevice(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create));
            PreLoadConfirm.hasSaveDevice = true;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new IntroScreen(true, new GameScreen[] { new PressStartScreen() }), null);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
