#region Using Statements
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Platformer
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        ContentManager content;

        SoundEffect moveUp, moveDown, select;

        int selectedEntry = 0;
        string menuTitle;

        public string MenuTitle()
        {
            return menuTitle;
        }

        List<MenuEntry> menuEntries = new List<MenuEntry>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load graphics content for the menu.
        /// </summary>
        public override void LoadContent()
        {
            // Created only if missing, so calling LoadContent again reuses this manager. Having
            // its own manager means UnloadContent releases these three sounds and nothing shared.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            moveUp = content.Load<SoundEffect>("Sounds/moveUp");
            moveDown = content.Load<SoundEffect>("Sounds/moveDown");
            select = content.Load<SoundEffect>("Sounds/select");
        }


        /// <summary>
        /// Unload graphics content used by the menu.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Before any stats exist every menu sound plays; once they exist, the Sound
                // setting decides.
                if (PublicStats.gameStats != null)
                {
                    if (PublicStats.gameStats.Sound)
                    {
                        moveUp.Play();
                    }
                }
                else
                {
                    moveUp.Play();
                }
                // Up and down wrap around. The list must hold at least one entry, because this
                // index is passed straight to OnSelectEntry.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                if (PublicStats.gameStats != null)
                {
                    if (PublicStats.gameStats.Sound)
                    {
                        moveDown.Play();
                    }
                }
                else
                {
                    moveDown.Play();
                }

                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (PublicStats.gameStats != null)
                {
                    if (PublicStats.gameStats.Sound)
                    {
                        select.Play();
                    }
                }
                else
                {
                    select.Play();
                }
                // The handler runs before PreLoadConfirm.p is assigned. Anything it reads from
                // PreLoadConfirm.p during this call is still the value from the previous accept or
                // cancel.
                OnSelectEntry(selectedEntry, playerIndex);

                PreLoadConfirm.p = playerIndex;

            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (PublicStats.gameStats != null)
                {
                    if (PublicStats.gameStats.Sound)
                    {
                        select.Play();
                    }
                }
                else
                {
                    select.Play();
                }
                OnCancel(playerIndex);

                PreLoadConfirm.p = playerIndex;
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Cleared before the screen exits. The MenuEntry-handler overload below clears it too,
            // and then goes through here.
            PreLoadConfirm.isSelecting = false;
            ExitScreen();
        }

        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            PreLoadConfirm.isSelecting = false;
            OnCancel(e.PlayerIndex);
        }

        public void ResetMenu()
        {
            // Derived screens call this after removing entries, so the index can't point past the
            // end of the list.
            selectedEntry = 0;
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Allows the screen the chance to position the menu entries. By default
        /// all menu entries are lined up in a vertical list, centered on the screen.
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // the starting Y depends on the menu; each X value is generated per entry
            Vector2 position = new Vector2(0f, 0);

            // The starting height depends on the title string given to the constructor. With a
            // 720-pixel viewport, "Progression" starts at 720 / 1.25 - 50 = 526, "PressStart" and
            // "Help" at 360, and all other menus at 310.
            if (menuTitle.Equals("Progression"))
            {
                position = new Vector2(0f, ScreenManager.GraphicsDevice.Viewport.Height / 1.25f- 50f);
            }
            else if (menuTitle.Equals("PressStart"))
            {
                position = new Vector2(0f, ScreenManager.GraphicsDevice.Viewport.Height / 2);
            }
            else if (menuTitle.Equals("Help"))
            {
                position = new Vector2(0f, ScreenManager.GraphicsDevice.Viewport.Height / 2);
            }
            else
            {
               position = new Vector2(0f, ScreenManager.GraphicsDevice.Viewport.Height/2 - 50f);
            }

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // each entry is to be centered horizontally
                if (menuEntry.isSelected)
                {
                    // isSelected and pulsate were set by the previous Draw, because layout runs
                    // before the entries draw. Scaling grows text rightward from its left-middle
                    // origin. Shifting left by up to 2 * 3 = 6 pixels keeps the pulsing entry
                    // roughly centred.
                    Viewport v = ScreenManager.GraphicsDevice.Viewport;
                    position.X = v.Width / 2 - menuEntry.GetWidth(this) / 2 - menuEntry.pulsate * 3;
                }
                else
                {
                    position.X = ScreenManager.GraphicsDevice.Viewport.Width / 2 - menuEntry.GetWidth(this) / 2;
                }
                

                // The offset is squared, so at TransitionPosition 0.5 it is 0.25. An active menu
                // turning on then sits 64 pixels low, and one turning off sits 128 pixels high. A
                // covered menu moves the opposite way.
                if (IsActive)
                {
                    if (ScreenState == ScreenState.TransitionOn)
                        position.Y += transitionOffset * 256;
                    else
                        position.Y -= transitionOffset * 512;
                }
                else if (ScreenState == ScreenState.TransitionOn)
                    position.Y -= transitionOffset * 256;
                else
                    position.Y += transitionOffset * 512;

                menuEntry.Position = position;

                // move down for the next entry the size of this entry
                position.Y += menuEntry.GetHeight(this);
            }
        }


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only the active screen highlights an entry. A covered menu lets its highlight
                // fade out.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // make sure our entries are in the right place before we draw them
            UpdateMenuEntryLocations();

            GraphicsDevice device = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // MenuEntry.Draw calls DrawString without its own Begin, so all entries must be drawn
            // inside this Begin/End pair.
            spriteBatch.Begin();

            float headerOffset = 0;

            Vector2 position = new Vector2(device.Viewport.Width / 18, 90f);
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);
            Color tempColor = new Color(255, 119, 0) * TransitionAlpha;

            position.Y -= headerOffset * 100;

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime);
            }

            spriteBatch.End();
        }


        #endregion
    }
}
