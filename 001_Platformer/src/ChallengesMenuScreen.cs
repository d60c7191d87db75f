/*
 * Lists the three practice levels and a BACK entry. Choosing a level resets the shared level state
 * in PreloadLevel, reads that level's tiles into this screen's own content manager, builds the
 * Level from them and then hands a new GameplayScreen to the loading screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Platformer
{
    /// <summary>
    /// Training: the three practice levels.
    /// </summary>
    class ChallengesMenuScreen : MenuScreen
    {
        ContentManager content;

        public ChallengesMenuScreen()
            : base("Training")
        {
            MenuEntry basics = new MenuEntry("BASICS");
            MenuEntry switching = new MenuEntry("SWITCHING");
            MenuEntry speeding = new MenuEntry("SPEEDING");
            MenuEntry back = new MenuEntry("BACK");

            basics.Selected += (sender, e) => StartLevel(LevelTypes.Basics, e.PlayerIndex);
            switching.Selected += (sender, e) => StartLevel(LevelTypes.Switching, e.PlayerIndex);
            speeding.Selected += (sender, e) => StartLevel(LevelTypes.Speeding, e.PlayerIndex);
            // BACK reuses the menu's cancel handler, so it behaves just like pressing cancel.
            back.Selected += OnCancel;

            MenuEntries.Add(basics);
            MenuEntries.Add(switching);
            MenuEntries.Add(speeding);
            MenuEntries.Add(back);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The level's tiles live in this manager, so it is not unloaded with the menu.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
        }

        void StartLevel(LevelTypes levelType, PlayerIndex playerIndex)
        {
            // Without the reset, bolts and enemies from an earlier level would stay in the lists
            // that LoadTiles appends to.
            PreloadLevel.ResetLevelVariables();
            PreloadLevel.LoadTiles(content, levelType);
            PreloadLevel.LoadLevel(ScreenManager.Game.Services, levelType);
            LoadingScreen.Load(ScreenManager, true, playerIndex, new GameplayScreen(true, levelType, playerIndex));
        }
    }
}
