using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platformer
{
	/// <summary>
	/// Our fearless adventurer!
	/// </summary>
	class Player
	{
		// Animations
		private Animation idleAnimation;
		private Animation runAnimation;
		private Animation sprintAnimation;
		private Animation jumpAnimation;
		private Animation dieAnimation;
		SpriteEffects flip;

		public Color[] PColor
		{
			get { return personTextureData; }
		}

		public Color[] BColor
		{
			get { return blockTextureData; }
		}

		// Sounds
		private SoundEffect killedSound;
		private SoundEffect jumpSound;

        Color[] personTextureData;
        Color[] blockTextureData;
        Texture2D personTexture;
        Texture2D personTexture2;
        Texture2D blockTexture;

		public AnimationPlayer Sprite
		{
			get { return sprite; }
		}
		AnimationPlayer sprite;

		public Level Level
		{
			get { return level; }
		}
		Level level;
        bool paused = true;

		public bool IsAlive
		{
			get { return isAlive; }
		}
		bool isAlive;

        // Input configuration
        private const Buttons JumpButtonRed = Buttons.LeftShoulder;
        private const Buttons JumpButtonPurple = Buttons.RightShoulder;

        float realPercent;

		/// <summary>
		/// Gets whether or not the player's feet are on the ground.
		/// </summary>
		public bool IsOnGround
		{
			get { return isOnGround; }
		}

		public bool IsJumping
		{
			get { return isJumping; }
		}
		
		public bool Bottom
        {
			get { return bottom; }
		}
		bool bottom = true;

        private Rectangle localBounds;

        /// <summary>
		/// Gets a rectangle which bounds this player in world space.
		/// </summary>
		public Rectangle BoundingRectangle
		{
			get
			{
				// Rounds the world position before adding the local offset, so the rectangle lands
				// on whole pixels and matches the rounded Position set in ApplyPhysics.
				int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
				int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

				return new Rectangle(left, top, localBounds.Width, localBounds.Height);
			}
		}

        public bool IsAtFinish
        {
            get { return isAtFinish; }
        }

		public Vector2 Position
		{
			get { return position; }
			set { position = value; }
		}
		Vector2 position;

        public int Width
		{
			get { return width; }
		}
		int width;
		int height;

        public int Height
        {
            get { return height; }
        }

        public Vector2 Velocity
		{
			get { return velocity; }
			set { velocity = value; }
		}
		Vector2 velocity;

        public int Energy
        {
            get { return energy; }
            set { energy = value; }
        }

        public float MovementSpeed
        {
            get { return movementSpeed; }
            set { movementSpeed = value; }
        }

        LevelTypes levelType;
        int energy = 100;
		/// <summary>
		/// Also reused as the one-off speed boost from a speeder tile, so changing it changes both
		/// the fall clamp and the boost size.
		/// </summary>
		private const float MaxFallSpeed = 550f;
        /// <summary>
        /// Not const because a jump negates it; its sign says which way gravity pulls, and it must
        /// stay in step with bottom.
        /// </summary>
        private float GravityAcceleration = 3400.0f;
        float movementSpeed;
		bool isOnGround;
		bool isJumping;
        bool wasJumping;

        bool isAtFinish;

        // Elapsed time since the player last lost 5% of his health
        private double elapsedTime = 0;
        
		/// <summary>
		/// Constructors a new player.
		/// </summary>
		public Player(Level level, Vector2 position, PlayerType playerType, LevelTypes levelType)
		{
			this.level = level;
            this.playerType = playerType;
            this.levelType = levelType;

			LoadContent();

			Reset(position);
		}

        PlayerType playerType;

		/// <summary>
		/// Loads a particular player sprite sheet and sounds.
		/// </summary>
		public void LoadContent()
		{
            // Load animated textures.
            if (this.playerType == PlayerType.Red)
            {
                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Idle"), 0.1f, true, false);
                runAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Run"), 0.02f, true, false);
                sprintAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Sprint"), 0.01f, true, false);
                jumpAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Jump"), 0.1f, false, false);
            }
            else if (this.playerType == PlayerType.Purple)
            {
                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player2/Idle"), 0.1f, true, false);
                runAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player2/Run"), 0.02f, true, false);
                sprintAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player2/Sprint"), 0.01f, true, false);
                jumpAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player2/Jump"), 0.1f, false, false);
            }

			dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Particles/burst"), 0.01f, false, true);

            personTexture = Level.Content.Load<Texture2D>("Sprites/Player/Idle1");
            personTextureData = new Color[personTexture.Width * personTexture.Height];
            personTexture.GetData(personTextureData);

			// Calculate bounds within texture size.			
			int width = idleAnimation.FrameWidth;
			int left = (idleAnimation.FrameWidth - width)/2;
			int height = idleAnimation.FrameWidth;
			int top = idleAnimation.FrameHeight - height;
			localBounds = new Rectangle(left, top, width, height);

			// Load sounds.			
			killedSound = Level.Content.Load<SoundEffect>("Sounds/PlayerDied");
			jumpSound = Level.Content.Load<SoundEffect>("Sounds/PlayerJump");

            // Stored after the locals above, which shadow these fields inside this method.
            this.height = height;
            this.width = width;
		}

        /// <summary>
        /// Energy is clamped to 0 and the level is told the player died only when it goes below
        /// zero, so landing exactly on 0 does not kill. On the Main level the furthest percent is
        /// recorded first, truncated to an int.
        /// </summary>
        public void ReduceEnergy(int amount)
        {
            energy -= amount;
            if (energy < 0)
            {
                energy = 0;
                if (levelType == LevelTypes.Main)
                {
                    PublicStats.gameStats.updateFurthest((int)realPercent);
                }
                Level.OnPlayerKilled(null);
            }
        }

        /// <summary>
        /// Energy is capped at 100, matching its starting value.
        /// </summary>
        public void IncreaseEnergy(int amount)
        {
            energy += amount;
            if (energy > 100)
                energy = 100;
        }

		/// <summary>
		/// Resets the player to life.
		/// </summary>
		/// <param name="position">The position to come to life at.</param>
		public void Reset(Vector2 position)
		{
            Position = position;
			Velocity = Vector2.Zero;

            movementSpeed = 300.0f;

			isAlive = true;
            bottom = true;
            GravityAcceleration = Math.Abs(GravityAcceleration);
			sprite.PlayAnimation(idleAnimation);
		}

		/// <summary>
		/// Performs physics and animates the player sprite.
		/// </summary>
		public void Update(GameTime gameTime, DisplayOrientation orientation, bool paused, float realPercent)
		{
            // Energy drains before physics runs, so a kill from the drain happens before this
            // frame's movement.
            UpdateEnergy(gameTime);
            this.paused = paused;
            this.realPercent = realPercent;

            // Adds a thousandth of the current X position every frame, truncated, so distance
            // grows faster the further the player is and adds nothing before X reaches 1000.
            PublicStats.gameStats.Distance += (int)position.X / 1000;

            // Apply physics
			ApplyPhysics(gameTime);

            // If the player is on the ground, use the run animation, or sprint if velocity is 1000 or more
			if (IsAlive && IsOnGround)
			{
				// Speeder boosts push velocity past 1000 (300 + 550 = 850 after one boost, more
				// after two), which switches to the sprint animation and recolours both dust
				// engines each frame.
				if (Velocity.X < 1000f)
				{
                    sprite.PlayAnimation(runAnimation);
				}
				else
				{
					sprite.PlayAnimation(sprintAnimation);
                    Level.DustEngine.UpdateColors();
                    Level.DustEngine2.UpdateColors();
				}
			}

			// Clear input.
			isJumping = false;
		}

        private void UpdateEnergy(GameTime gameTime)
        {
            if (levelType == LevelTypes.Main)
            {
                // On the Main level, at 5 energy per second, a full 100 lasts about 20 seconds before
                // the next drain takes energy below zero.
                elapsedTime += gameTime.ElapsedGameTime.TotalMilliseconds;

                // Every second, reduce the energy by 5
                if (elapsedTime >= 1000)
                {
                    ReduceEnergy(5);
                    elapsedTime -= 1000;
                }
            }
        }

        public void HandleInput(KeyboardState keyboardState, GamePadState gamePadState, PlayerType playerType)
        {
            // Jumping is accepted only above 400 horizontal speed; below that isJumping keeps its
            // last value.
            if (Velocity.X > 400)
            {
                if (playerType == PlayerType.Red)
                {
                    isJumping = gamePadState.IsButtonDown(JumpButtonRed) ||
                                keyboardState.IsKeyDown(Keys.X);
                }
                else if (playerType == PlayerType.Purple)
                {
                    isJumping = gamePadState.IsButtonDown(JumpButtonPurple) ||
                                keyboardState.IsKeyDown(Keys.C);
                }
            }
        }

        bool isOnSpeeder = false;
        bool hasSpeededUp = false;

		/// <summary>
		/// Updates the player's velocity and position based on input, gravity, etc.
		/// </summary>
		public void ApplyPhysics(GameTime gameTime)
		{
			float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

			Vector2 previousPosition = Position;

            // Horizontal speed is forced to movementSpeed each frame, so the zeroing after
            // collisions lasts only until the next frame.
            velocity.X = movementSpeed;

            // Apply gravity
            velocity.Y = MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxFallSpeed, MaxFallSpeed);

            // Handle jumping (gravity flip)
            velocity.Y = DoJump(velocity.Y, gameTime);

            // Move the playern position based on the velocity
            Position += velocity * elapsed;

            // Rounding the vector position
            Position = new Vector2((float)Math.Round(Position.X), (float)Math.Round(Position.Y));

            // Accelerate if we are on a speeder
            if (isOnSpeeder && hasSpeededUp == false)
            {
                movementSpeed += MaxFallSpeed;
                
                level.DustEngine.UpdateVelocities();
                level.DustEngine2.UpdateVelocities();

                hasSpeededUp = true;
            }

		    // Handle collisions
		    HandleCollisions();

            // If the collision stopped us from moving, reset the velocity to zero
            if (Position.X == previousPosition.X)
                velocity.X = 0;

			if (Position.Y == previousPosition.Y)
				velocity.Y = 0;
		}

        private float previousBottom;

        /// <summary>
        /// Flips gravity, making the character bounce from floor to roof and roof to floor
        /// </summary>
        private float DoJump(float velocityY, GameTime gameTime)
        {
            if (isJumping && !isAtFinish)
            {
                // If the player is supposed to be jumping, and is on the ground, perform a jump
                if (IsOnGround)
                {
                    PublicStats.gameStats.Jumps += 1;

                    // Flipping here and toggling bottom below must stay paired, or ground
                    // detection in HandleCollisions checks the wrong surface.
                    GravityAcceleration *= -1;

                    if (bottom)
                        bottom = false;
                    else
                        bottom = true;
                }
               
                // If the player is not on the ground, reset the jump animation
                if (!IsOnGround)
                    sprite.PlayAnimation(jumpAnimation);
            }
		
            // Keep track of whether the player was jumping on the previble frame
            wasJumping = isJumping;

            return velocityY;
        }

		/// <summary>
		/// Detects and resolves all collisions between the player and his neighboring
		/// tiles. When a collision is detected, the player is pushed away along one
		/// axis to prevent overlapping. There is some special logic for the Y axis to
		/// handle platforms which behave differently depending on direction of movement.
		/// </summary>
		private void HandleCollisions()
		{
			// Get the player's bounding rectangle and find neighboring tiles.
			Rectangle bounds = BoundingRectangle;
			// Tile range covering the player's bounds; Ceiling minus one keeps a right or bottom
			// edge that sits exactly on a tile boundary out of the next tile.
			int leftTile = (int)Math.Floor(bounds.Left / (float)Tile.Width);
			int rightTile = (int)Math.Ceiling(((float)bounds.Right / Tile.Width)) - 1;
			int topTile = (int)Math.Floor(bounds.Top / (float)Tile.Height);
			int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;
			
			// Reset flag to search for ground collision.
			isOnGround = false;

			// For each potentially colliding tile,
			for (int y = topTile; y <= bottomTile; ++y)
			{
				for (int x = leftTile; x <= rightTile; ++x)
				{
				    // If this tile or platform is collidable,
					TileCollision collision = Level.GetCollision(x, y);
				    if (collision != TileCollision.Passable)
				    {
                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = Level.GetBounds(x, y);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);
                        if (depth != Vector2.Zero)
                        {
                            float absDepthX = Math.Abs(depth.X);
                            float absDepthY = Math.Abs(depth.Y);

                            // Resolve the collision along the shallow axis.
                            if (absDepthY < absDepthX || collision == TileCollision.Platform)
                            {
                                // If we crossed the top of a tile or platform we were on the ground.
                                if (bottom && previousBottom <= tileBounds.Top)
                                    isOnGround = true;

                                if (!bottom && previousBottom >= tileBounds.Bottom)
                                    isOnGround = true;

                                // Ignore platforms, unless we are on the ground.  
                                if (collision == TileCollision.Impassable || IsOnGround)
                                {
                                    // Resolve the collision along the Y axis.
                                    Position = new Vector2(Position.X, Position.Y + depth.Y);

                                    // Perform further collisions with the new bounds.
                                    bounds = BoundingRectangle;
                                }
                            }
                            else if (collision == TileCollision.Impassable) // Ignore platforms.
                            {
                                // Resolve the collision along the X axis.
                                Position = new Vector2(Position.X + depth.X, Position.Y);

                                // Perform further collisions with the new bounds.
                                bounds = BoundingRectangle;
                            }

                            // Finish and speeder checks run for any non-passable tile that
                            // overlaps, whichever axis resolved it. The finish flag is never
                            // cleared here.
                            if (collision == TileCollision.Finish)
                            {
                                isAtFinish = true;
                            }

                            // Each overlapping tile overwrites the speeder flags, so the last tile
                            // checked in the loop decides them.
                            if (collision == TileCollision.Speeder)
                            {
                                isOnSpeeder = true;
                            }
                            else
                            {
                                isOnSpeeder = false;
                                hasSpeededUp = false;
                            }
                        }
                    }
                }
            }

            // Save the new bounds bottom.
            previousBottom = bounds.Bottom;
        }

		/// <summary>
		/// Called when the player has been killed.
		/// </summary>
		/// <param name="killedBy">
		/// The enemy who killed the player. This parameter is null if the player was
		/// not killed by an enemy (fell into a hole).
		/// </param>
		public void OnKilled(Enemy killedBy)
		{
			// Only plays the sound when enabled in the stats; the energy drain and physics
			// continue in Update regardless of isAlive.
			isAlive = false;
            if(PublicStats.gameStats.Sound)
			    killedSound.Play();
			sprite.PlayAnimation(dieAnimation);
		}

		/// <summary>
		/// Called when this player reaches the level's exit.
		/// </summary>
		public void OnReachedExit()
		{
			sprite.PlayAnimation(idleAnimation);	
		}

		/// <summary>
		/// Draws the animated player.
		/// </summary>
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool paused)
		{
			//if we are upside down then flip our sprite effect
			if (bottom == false)
				flip = SpriteEffects.FlipVertically;
			else
				flip = SpriteEffects.None;

			sprite.Draw(gameTime, spriteBatch, Position, flip, paused); 
		}
    }
}
