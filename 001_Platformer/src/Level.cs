using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;


namespace Platformer
{
    /// <summary>
    /// One two-player level. Tiles, enemies, stars and start points come from the static
    /// PreloadLevel, so edits to them outlive this instance. Dispose unloads only this level's own
    /// ContentManager.
    /// </summary>
    internal class Level : IDisposable
    {
        private static readonly Point InvalidPosition = new Point(-1, -1);
        /// <summary>
        /// Read once at construction; a later change to PreloadLevel.TotalStars does not reach this
        /// level.
        /// </summary>
        private int TOTAL_LEVEL_STARS = PreloadLevel.TotalStars;
        int collectedStars = 0;
        float ALPHA_SPEED = .006f;
        int realPercent;

        public DustEngine DustEngine { get { return dustEngine; } }
        public DustEngine DustEngine2 { get { return dustEngine2; } }

        /// <summary>
        /// ReloadTiles replaces both players with new objects, so a Player reference kept from
        /// before a restart goes stale.
        /// </summary>
        public Player Player { get { return player; } } private Player player;
        public Player Player2 { get { return player2; } } private Player player2;

        public int Distance { get { return distance; } } private int distance = 0;

        #region Fields

        List<Gem> gems = new List<Gem>();
        List<Enemy> enemies = new List<Enemy>();

        // Location of the level's exit.
        Point exit = InvalidPosition;

        /// <summary>
        /// Fixed seed, so the sequence is the same on every run.
        /// </summary>
        Random random = new Random(354668);

        /// <summary>
        /// Tile coordinates of collected stars, kept so ReloadTiles can put them back. LoadTiles
        /// assigns PreloadLevel.Stars itself, so this is the same list object.
        /// </summary>
        List<Vector2> starPositions = new List<Vector2>();
        // End State
        public bool ReachedExit { get { return reachedExit; } }
        bool reachedExit;

        public bool PlayerDied { get { return playerDied; } }
        bool playerDied;

        /// <summary>
        /// World X of the left screen edge, in pixels. It is clamped to 0 and to the level width
        /// minus the viewport width.
        /// </summary>
        float cameraPosition = 0.0f;
        float camOffset = 0.0f;

        /// <summary>
        /// Screen-space X shared by every emitter. It comes from player 1 only, which works because
        /// Update keeps both runners at the same X.
        /// </summary>
        float particaleXPos;
        public float CameraPosition
        {
            get { return cameraPosition; }
        }

        const int EntityLayer = 1;

        SoundEffect exitReachedSound;
        ContentManager content;
        Layer[] layers;
        ExplodeEngine explodeEngine;
        DustEngine dustEngine;
        ExplodeEngine explodeEngine2;
        DustEngine dustEngine2;

        DateTime startTime = DateTime.Now;

        float buttonAlpha = 1;
        Boolean buttonGone = false;
        #endregion

        public ContentManager Content { get { return content; } }

        #region Loading
        /// <summary>
        /// Load everything that needs to be reloaded after the graphics device
        /// is changed.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that will be used to construct a ContentManager.
        /// </param>
        /// <param name="levelType">
        /// The kind of level being played.
        /// </param>
        public Level(IServiceProvider serviceProvider, LevelTypes levelType)
        {
            // Order matters here. levelType is passed to each Player built in ReloadTiles, the
            // dust engines are reset there, and LoadTiles supplies the start positions it reads.
            this.levelType = levelType;
            startTime = DateTime.Now;
            collectedStars = 0;
            consDeaths = 0;
            playerDied = false;
            reachedExit = false;
            buttonAlpha = 1;
            buttonGone = false;

            // Used by LoadTile(string, ...); Dispose unloads whatever it loaded.
            content = new ContentManager(serviceProvider, "Content");

            // Load particle effects
            loadParticleEngines();

            // Load background layers
            loadLayers();

            LoadTiles();

            // This call creates both players; they are null until it runs.
            ReloadTiles();

            // Load sounds.
            exitReachedSound = PreloadAudio.ExitReachedSound;
        }


        /// <summary>
        /// Reloads all of the tiles in the level. This way you can restart the level.
        /// </summary>
        public void ReloadTiles()
        {
            collectedStars = 0;
            playerDied = false;
            reachedExit = false;
            buttonAlpha = 1;
            buttonGone = false;

            // Iterates a copy because removing from the list inside a foreach over it would throw.
            // Each restored '*' adds a new Gem. Gems never collected stay in the list.
            foreach (Vector2 star in starPositions.ToArray())
            {
                PreloadLevel.Tiles[(int)star.X, (int)star.Y] = LoadTile('*', (int)star.X, (int)star.Y);
                starPositions.Remove(star);
            }

            // Cleared so the single-start checks in LoadStartTile and LoadStartTile2 pass, and the
            // restart builds fresh players.
            player = null;
            player2 = null;
           
            PreloadLevel.Tiles[(int)player1Pos.X, (int)player1Pos.Y] = LoadTile('1', (int)player1Pos.X, (int)player1Pos.Y);
            PreloadLevel.Tiles[(int)player2Pos.X, (int)player2Pos.Y] = LoadTile('2', (int)player2Pos.X, (int)player2Pos.Y);

            // The engines are shared objects from PreloadGraphics, so velocity left from the last
            // run is cleared here.
            dustEngine.resetVelocity();
            dustEngine2.resetVelocity();
        }

        private void LoadTiles()
        {
            // These are assignments of references, so the level works on PreloadLevel's own lists.
            enemies = PreloadLevel.Enemies;
            starPositions = PreloadLevel.Stars;
            player1Pos = PreloadLevel.Player1Pos;
            player2Pos = PreloadLevel.Player2Pos;
            distance = PreloadLevel.Distance;
            exit = PreloadLevel.Exit;
        }
        private void loadParticleEngines()
        {
            explodeEngine = PreloadGraphics.ExplodeEngine;
            explodeEngine2 = PreloadGraphics.ExplodeEngine2;
            dustEngine = PreloadGraphics.DustEngine;
            dustEngine2 = PreloadGraphics.DustEngine2;
        }

        private void loadLayers()
        {
            layers = PreloadGraphics.Layers;
        }

        /// <summary>
        /// Loads an individual tile's appearance and behavior.
        /// </summary>
        /// <param name="tileType">
        /// The character loaded from the structure file which
        /// indicates what should be loaded.
        /// </param>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The loaded tile.</returns>
        Tile LoadTile(char tileType, int x, int y)
        {
            // Only starts and stars are rebuilt here; any other character throws
            // NotSupportedException.
            switch (tileType)
            {

                // Player 1 start point
                case '1':
                    player1Pos = new Vector2(x, y);
                    return LoadStartTile(x, y);

                // Player 2 start point
                case '2':
                    player2Pos = new Vector2(x, y);
                    return LoadStartTile2(x, y);

                // Gem
                case '*':
                    return LoadGemTile(x, y);

                // Unknown tile type character
                default:
                    throw new NotSupportedException(String.Format(
                        "Unsupported tile type character '{0}' at position {1}, {2}.",
                        tileType, x, y));
            }
        }

        /// <summary>
        /// Creates a new tile. Valid collision types are:
        /// passable
        /// impassable
        /// platform
        /// </summary>
        /// <param name="name">
        /// Level-relative path to the tile's texture.
        /// </param>
        /// <param name="collision">
        /// The tile collision type for the new tile.
        /// </param>
        /// <returns>The new tile.</returns>
        private Tile LoadTile(string name, TileCollision collision)
        {
            return new Tile(Content.Load<Texture2D>("Tiles/" + name), collision);
        }


        /// <summary>
        /// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
        /// </summary>
        private Tile LoadStartTile(int x, int y)
        {
            // A second '1' tile throws unless ReloadTiles has nulled the player first.
            if (Player != null)
                throw new NotSupportedException("A level may only have one starting point.");

            // Players spawn at the bottom centre of the start tile, and Reset sends them back to
            // this point.
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            player = new Player(this, start, PlayerType.Red, levelType);

            // The start tile has no texture, so DrawTiles skips it.
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
        /// </summary>
        private Tile LoadStartTile2(int x, int y)
        {
            if (Player2 != null)
                throw new NotSupportedException("A level may only have one starting point.");

            start2 = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            player2 = new Player(this, start2, PlayerType.Purple, levelType);

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Remembers the location of a level's gem.
        /// </summary>
        Tile LoadGemTile(int x, int y)
        {
            // The gem is drawn at the tile centre. It keeps its tile coordinate so a collected
            // star can be restored.
            Point position = GetBounds(x, y).Center;
            gems.Add(new Gem(this, new Vector2(position.X, position.Y), new Vector2(x, y)));

            return new Tile(null, TileCollision.Passable);
        }
        #endregion
        #region level stuff
        /// <summary>
        /// Unloads the level content.
        /// </summary>
        public void Dispose()
        {
            Content.Unload();
        }
        Vector2 start;
        Vector2 start2;

        Vector2 player1Pos;
        Vector2 player2Pos;
        /// <summary>
        /// Get the collision mode of the tile at a particular location.
        /// This method handles tiles outside of the levels boundries by making it
        /// impossible to escape past the left or right edges, but allowing things
        /// to jump beyond the top of the level and fall off the bottom.
        /// </summary>
        public TileCollision GetCollision(int x, int y)
        {
            // Prevent escaping past the level ends.
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;

            // Allow jumping past the level top and falling through the bottom.
            if (y < 0 || y >= Height)
                return TileCollision.Passable;
            
            return PreloadLevel.Tiles[x, y].Collision;
        }

        /// <summary>
        /// Gets the bounding rectangle of a tile in world space.
        /// </summary>      
        public Rectangle GetBounds(int x, int y)
        {
            // With 80-pixel tiles, tile (3, 2) covers x 240–319 and y 160–239.
            return new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
        }

        /// <summary>
        /// Measured in tiles, not pixels.
        /// </summary>
        public int Width
        {
            get { return PreloadLevel.Tiles.GetLength(0);}
        }

        public int Height
        {
            get { return PreloadLevel.Tiles.GetLength(1); }
        }
        #endregion

        #region Update

        /// <summary>
        /// Updates all parts of the world.
        /// </summary>
        public void Update(GameTime gameTime, DisplayOrientation orientation, int realPercent, bool paused)
        {
            // Cached so OnPlayerKilled can record how far the run got.
            this.realPercent = realPercent;
            // OnPlayerKilled kills both runners, so checking player 1 is enough. While dead, only
            // particles animate until StartNewLife.
            if (!Player.IsAlive)
            {
                dustEngine.Update();
                dustEngine2.Update();

                explodeEngine.Update();
                explodeEngine2.Update();
            }
            else if (ReachedExit)
            {
                // Progress stats are written only for Main. They are set again on every update
                // while at the exit.
                if (levelType == LevelTypes.Main)
                {
                    PublicStats.gameStats.Furthest = 100;
                    // collectedStars resets on each reload, so every star must be taken in a
                    // single run.
                    if (collectedStars >= TOTAL_LEVEL_STARS)
                    {
                        PublicStats.gameStats.AllStarsCollected = true;
                    }
                }
            }
            else
            {
                Player.Update(gameTime, orientation, paused, realPercent);
                Player2.Update(gameTime, orientation, paused, realPercent);

                if (!buttonGone)
                {
                    // Fading from 1 takes about 167 updates; at 60 updates per second that is
                    // about 2.8 s.
                    buttonAlpha -= ALPHA_SPEED;

                    if (buttonAlpha <= 0)
                    {
                        buttonGone = true;
                    }
                }

                // The runner behind is pulled forward, so both always share the larger X.
                if (Player.Position.X < Player2.Position.X)
                {
                    Player.Position = new Vector2(Player2.Position.X, Player.Position.Y);
                }
                else
                {
                    Player2.Position = new Vector2(Player.Position.X, Player2.Position.Y);
                }

                // Both take the larger speed as well.
                if (Player.MovementSpeed < Player2.MovementSpeed)
                {
                    Player.MovementSpeed = player2.MovementSpeed;
                }
                else
                {
                    Player2.MovementSpeed = player.MovementSpeed;
                }


                particaleXPos = player.Position.X - cameraPosition - camOffset;
               
                UpdateGems(gameTime);

                explodeEngine.Update();
                explodeEngine2.Update();
                dustEngine.Update();
                dustEngine2.Update();

                // Dust appears only on the ground at horizontal speeds above 400.
                if (player.IsOnGround && player.Velocity.X > 400f)
                    dustEngine.fire();

                if (player2.IsOnGround && player2.Velocity.X > 400f)
                    dustEngine2.fire();

                // When Bottom is false, the emitter sits one player height above Position.Y rather
                // than at it.
                if (player.Bottom)
                    dustEngine.EmitterLocation = new Vector2(particaleXPos, player.Position.Y);
                else
                    dustEngine.EmitterLocation = new Vector2(particaleXPos, player.Position.Y - player.Height);

                if (player2.Bottom)
                    dustEngine2.EmitterLocation = new Vector2(particaleXPos, player2.Position.Y);
                else
                    dustEngine2.EmitterLocation = new Vector2(particaleXPos, player2.Position.Y - player2.Height);

                // Height * Tile.Height is the level height in pixels. Either runner dropping below it
                // kills both.
                if (player.BoundingRectangle.Top >= Height * Tile.Height || player2.BoundingRectangle.Top >= Height * Tile.Height)
                {
                    OnPlayerKilled(null);
                }

                // Leaving past the top also kills, even though GetCollision lets tiles above the
                // level pass.
                if (player.BoundingRectangle.Bottom <= 0 || player2.BoundingRectangle.Bottom <= 0)
                    OnPlayerKilled(null);


                UpdateEnemies(gameTime);

                // The player has reached the exit if they are standing on the ground and
                // his bounding rectangle contains the center of the exit tile.
                if (Player.IsAlive && Player2.IsAlive &&
                     (Player.BoundingRectangle.Contains(exit) || Player2.BoundingRectangle.Contains(exit)))
                {
                    // Either runner covering the single exit point finishes, as long as both are
                    // alive. No ground check is made.
                    OnExitReached();
                }
            }
        }
        
        /// <summary>
        /// Handle user input that is player and level specific. This is for input
        /// that doesn't need a delay, like the reset button on the level.
        /// </summary>
        /// <param name="keyboardState"></param>
        /// <param name="gamePadState"></param>

        public void HandleInput(KeyboardState keyboardState, GamePadState gamePadState)
        {
            // Both runners read the same input state; PlayerType decides which controls each one
            // answers to.
            player.HandleInput(keyboardState, gamePadState, PlayerType.Red);
            player2.HandleInput(keyboardState, gamePadState, PlayerType.Purple);
        }


        /// <summary>
        /// Animates each gem and checks to allows the player to collect them.
        /// </summary>
        private void UpdateGems(GameTime gameTime)
        {
            // An index loop is used so that RemoveAt(i--) does not skip the next gem.
            for (int i = 0; i < gems.Count; ++i)
            {
                Gem gem = gems[i];

                gem.Update(gameTime);

                if (gem.BoundingCircle.Intersects(Player.BoundingRectangle) ||
                    gem.BoundingCircle.Intersects(Player2.BoundingRectangle))
                {
                    // This list is PreloadLevel.Stars, so the collected star stays recorded for
                    // later reloads.
                    starPositions.Add(new Vector2(gem.TilePosition.X, gem.TilePosition.Y));

                    explodeEngine.EmitterLocation = new Vector2(particaleXPos, player.Position.Y - player.Height / 2);
                    explodeEngine.fire();

                    explodeEngine2.EmitterLocation = new Vector2(particaleXPos, player2.Position.Y - player2.Height / 2);
                    explodeEngine2.fire();

                    gems.RemoveAt(i--);
                    // Credit always goes to player 1, even when player 2 made the touch.
                    OnGemCollected(gem, Player);
                    
                    // The global count keeps growing across restarts, while collectedStars resets.
                    PublicStats.gameStats.Stars += 1;
                    collectedStars++;
                }
            }
        }

        /// <summary>
        /// Animates each enemy and allow them to kill the player.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            foreach(Enemy enemy in enemies)
            {
                enemy.Update(gameTime);

                // The hit test is per pixel using colour data, not just overlapping rectangles.
                if ((RectangleExtensions.IntersectPixels(enemy.BoundingRectangle, enemy.EColor, Player.BoundingRectangle, Player.PColor) ||
                    RectangleExtensions.IntersectPixels(enemy.BoundingRectangle, enemy.EColor, Player2.BoundingRectangle, Player2.PColor)))
                {
                    OnPlayerKilled(enemy);
                }
            }
        }

        /// <summary>
        /// Called when a gem is collected.
        /// </summary>
        /// <param name="gem">The gem that was collected.</param>
        /// <param name="collectedBy">The player who collected this gem.</param>
        private void OnGemCollected(Gem gem, Player collectedBy)
        {
            gem.OnCollected(collectedBy);
        }

        /// <summary>
        /// Reset only in the constructor, so it counts every death since this Level was built,
        /// restarts included.
        /// </summary>
        int consDeaths = 0;
        public int ConsDeaths { get { return consDeaths; } }

        /// <summary>
        /// Called when the player is killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This parameter is null if the player was not killed by an
        /// enemy (fell into a hole).
        /// </param>
        public void OnPlayerKilled(Enemy killedBy)
        {
            PublicStats.gameStats.setElapsed();

            if(levelType == LevelTypes.Main)
                PublicStats.gameStats.updateFurthest(realPercent);

            PublicStats.gameStats.Deaths += 1;
            consDeaths += 1;
            Player.OnKilled(killedBy);
            Player2.OnKilled(killedBy);
            playerDied = true;
        }

        /// <summary>
        /// Called when the player reaches the level's exit.
        /// </summary>
        private void OnExitReached()
        {
            PublicStats.gameStats.setElapsed();
            Player.OnReachedExit();
            Player2.OnReachedExit();

            if (PublicStats.gameStats.Sound)
            {
                exitReachedSound.Play();
            }
            reachedExit = true;
        }

        #region StartThread (with the reset button)
        /// <summary>
        /// Only the players are reset. Stars, flags and the help-button fade are restored by
        /// ReloadTiles.
        /// </summary>
        public void StartNewLife()
        {
            Player.Reset(start);
            Player2.Reset(start2);

            playerDied = false;
        }
     
        
        #endregion
        #endregion

        #region Draw
        LevelTypes levelType;
        /// <summary>
        /// Draw everything in the level from background to foreground.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool paused)
        {
            // Background layers get no camera transform; each layer scrolls by cameraPosition
            // itself. layers must hold at least six entries.
            spriteBatch.Begin();
            layers[0].Draw(spriteBatch, cameraPosition);
            layers[1].Draw(spriteBatch, cameraPosition);
            layers[2].Draw(spriteBatch, cameraPosition);
            layers[3].Draw(spriteBatch, cameraPosition);
            layers[4].Draw(spriteBatch, cameraPosition);
            layers[5].Draw(spriteBatch, cameraPosition);
            spriteBatch.End();

            // Dust is drawn in screen space, matching the emitter X worked out in Update.
            dustEngine.Draw(spriteBatch);
            dustEngine2.Draw(spriteBatch);

            // The camera moves here in Draw, after Update. So emitters positioned in Update use
            // the previous camera value.
            ScrollCamera(spriteBatch.GraphicsDevice.Viewport);
            Matrix cameraTransform = Matrix.CreateTranslation(-cameraPosition, 0.0f, 0.0f);
            // Immediate mode draws in call order, so tiles drawn after the players cover them.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp,
                DepthStencilState.Default, RasterizerState.CullCounterClockwise, null, cameraTransform);

            DrawHelpButtons(gameTime, spriteBatch);

            Player.Draw(gameTime, spriteBatch, paused);
            Player2.Draw(gameTime, spriteBatch, paused);

            DrawTiles(spriteBatch);


            foreach (Gem gem in gems)
            {
                gem.Draw(gameTime, spriteBatch);
            }

            foreach (Enemy enemy in enemies)
            {
                enemy.Draw(gameTime, spriteBatch);
            }

            spriteBatch.End();

            // Drawn after End, outside the camera transform, so explosions appear on top in screen
            // space.
            explodeEngine.Draw(spriteBatch);
            explodeEngine2.Draw(spriteBatch);
        }

        private void DrawHelpButtons(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (player.IsAlive || player2.IsAlive)
            {
                if (!buttonGone)
                {
                    //Draw "help" button above player1
                    spriteBatch.Draw(PreloadGraphics.BumperLeft, new Vector2(player.Position.X-30, player.Position.Y - 150), Color.White * buttonAlpha);

                    //Draw "help" button above player2
                    spriteBatch.Draw(PreloadGraphics.BumperRight, new Vector2(player2.Position.X-30, player2.Position.Y - 150), Color.White * buttonAlpha);
                }
            }
        }

        /// <summary>
        /// Instead of being fixed to the left edge of the screen,
        /// the camera follows the player as he progresses through
        /// the level until reaching the end of the level
        /// </summary>
        private void ScrollCamera(Viewport viewport)
        {
            // The camera stays put while either runner is dead.
            if (Player.IsAlive && Player2.IsAlive)
            {
                // The camera keeps player 1 at 35% of the viewport width. On an 800 px viewport
                // that is 280 px from the left edge.
                float swipeScreenWidth = viewport.Width * .35f;
                float posOffset = cameraPosition + swipeScreenWidth;

                float diff = 0;

                diff = Player.Position.X - posOffset;

                // The level width in pixels minus the viewport. For 100 tiles on 800 px this is
                // 7200.
                float MaxCameraPosition = Tile.Width * Width - viewport.Width;

                cameraPosition = MathHelper.Clamp(cameraPosition + diff, 0.0f, MaxCameraPosition);

                // At the right end the camera stops, so there is no offset left to carry.
                if (cameraPosition == MaxCameraPosition)
                {
                    camOffset = 0;
                }
                else
                {
                    camOffset = diff;
                }            

            }
        }

        /// <summary>
        /// Draws each tile in the level.
        /// </summary>
        private void DrawTiles(SpriteBatch spriteBatch)
        {
             //Calculate the visible range of tiles.
                int left = (int)Math.Floor((double)(cameraPosition / Tile.Width));
                // With cameraPosition 250 on an 800 px viewport, left is 3 and right is 13.
                int right = left + spriteBatch.GraphicsDevice.Viewport.Width/Tile.Width;
                right = Math.Min(right, Width - 1);
               
                    // For each tile position
                    for (int y = 0; y < Height; ++y)
                    {
                        for (int x = left; x <= right; ++x)
                        {
                           
                            if (x == left || x == right)
                            {
                                //Draw the Tile
                                Texture2D texture = PreloadLevel.Tiles[x, y].Texture;
                                // Start and star tiles are built with no texture, so they are
                                // skipped.
                                if (texture != null)
                                {
                                    // Draw it in screen space.
                                    Vector2 position = new Vector2(x, y) * Tile.Size;
                                    // The position is in world pixels; the camera transform given
                                    // to Begin moves it onto the screen.
                                    spriteBatch.Draw(texture, position, Color.White * 1.0f);
                                }
                            }
                            else if (x == left + 1 || x == right - 1)
                            {
                                //Draw the Tile
                                Texture2D texture = PreloadLevel.Tiles[x, y].Texture;
                                if (texture != null)
                                {
                                    // Draw it in screen space.
                                    Vector2 position = new Vector2(x, y) * Tile.Size;
                                    spriteBatch.Draw(texture, position, Color.White * 1.0f);
                                }
                            }
                            else
                            {
                                //Draw the Tile
                                Texture2D texture = PreloadLevel.Tiles[x, y].Texture;
                                if (texture != null)
                                {
                                    // Draw it in screen space.
                                    Vector2 position = new Vector2(x, y) * Tile.Size;
                                    spriteBatch.Draw(texture, position, Color.White);
                                }
                            }
                        }
                    }
        }
        #endregion
    }

    /// <summary>
    /// Only Main updates Furthest and AllStarsCollected. The value is also passed to each Player.
    /// </summary>
    public enum LevelTypes
    {
        Main = 0,
        Basics = 1,
        Switching = 2,
        Speeding = 3
    }

    /// <summary>
    /// Values are explicit, and no member has the value 3.
    /// </summary>
    internal enum TileCollision
    {
        Passable = 0,
        Impassable = 1,
        Platform = 2,
        Speeder = 4,
        Finish = 5
    }

}
