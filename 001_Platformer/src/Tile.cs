/*
 * Describes one level grid cell as a texture paired with a collision kind; every tile is the same
 * fixed 80 by 80 size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Platformer {
    struct Tile {
        public const int Width = 80;
        public const int Height = 80;
        /// <summary>
        /// Width and Height as a vector, ready for position arithmetic.
        /// </summary>
        public static readonly Vector2 Size = new Vector2(Width, Height);
        public Texture2D Texture;
        public TileCollision Collision;
        public Tile(Texture2D texture, TileCollision collision) {
            Texture = texture;
            Collision = collision;
        }
    }
} //Platformer
