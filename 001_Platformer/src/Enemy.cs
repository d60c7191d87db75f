/*
 * Holds a sprite placed at a world position. The constructor stores the content manager and
 * position, then LoadContent loads the texture, copies its pixels into the array exposed by
 * EColor, and sets the origin and local bounds. Draw anchors the texture's bottom-center at
 * Position, and BoundingRectangle covers the same pixels. Update does nothing.
 */
namespace Platformer {
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

internal class Enemy {
    private ContentManager content;
    public readonly Color Color = Color.White;
    private Vector2 position;
    private Rectangle localBounds;
    private Texture2D enemyTexture;
    private Color[] enemyTextureData;
    private Vector2 origin;

    public ContentManager C {
        get { return content; }
    }

    public Vector2 Position {
        get { return position; }
    }

    /// <summary>
    /// Gets a rectangle which bounds this enemy in world space.
    /// </summary>
    public Rectangle BoundingRectangle {
        get {
            // With a 40x60 texture, localBounds is (20, 0, 40, 60). At Position (100, 200), left =
            // 100 - 40 + 20 = 80 and top = 200 - 60 + 0 = 140. That spans X 80 to 120 and Y 140 to
            // 200, which is where Draw puts the sprite.
            int left = (int)Math.Round(Position.X - enemyTexture.Width) + localBounds.X;
            int top = (int)Math.Round(Position.Y - enemyTexture.Height) + localBounds.Y;

            return new Rectangle(left, top, localBounds.Width, localBounds.Height);
        }
    }

    public Color[] EColor {
        get { return enemyTextureData; }
    }

    public Enemy(ContentManager content, Vector2 position, string spriteSet) {
        this.content = content;
        this.position = position;

        LoadContent(spriteSet);
    }

    /// <summary>
    /// Loads the enemy texture and its color data.
    /// </summary>
    public void LoadContent(string spriteSet) {
        // Load the texture.
        enemyTexture = content.Load<Texture2D>(spriteSet);
        // GetData fills the whole texture, so the array must hold exactly Width * Height entries.
        enemyTextureData = new Color[enemyTexture.Width * enemyTexture.Height];
        enemyTexture.GetData(enemyTextureData);
        
        origin = new Vector2(enemyTexture.Width / 2, enemyTexture.Height);

        int width = enemyTexture.Width;
        int left = enemyTexture.Width - width / 2;
        int height = enemyTexture.Height;
        int top = enemyTexture.Height - height;

        localBounds = new Rectangle(left, top, width, height);
    }

    public void Update(GameTime gameTime) {
    }

    public void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
        // Draw that sprite.
        spriteBatch.Draw(enemyTexture, Position, null, Color,
            0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
    }
}
}
