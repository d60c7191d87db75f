using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// The level being played, read from Content/Levels/&lt;LevelTypes&gt;.txt: one character per
    /// 80x80 tile, one line per row.
    ///   .  empty           #  block          -  platform
    ///   &gt;  speeder (solid) F  finish (solid)  X  exit
    ///   1  red runner      2  purple runner  *  bolt     E  enemy
    /// Level copies these fields when it is built, so LoadTiles runs before LoadLevel.
    /// </summary>
    static class PreloadLevel
    {
        public static Tile[,] Tiles;
        public static List<Enemy> Enemies = new List<Enemy>();

        /// <summary>
        /// Tile coordinates of every bolt; Level turns them into gems.
        /// </summary>
        public static List<Vector2> Stars = new List<Vector2>();

        /// <summary>
        /// Tile coordinates of the runners' start tiles.
        /// </summary>
        public static Vector2 Player1Pos, Player2Pos;

        /// <summary>
        /// Pixels from the level's left edge to the exit: the length progress is measured on.
        /// </summary>
        public static int Distance;

        /// <summary>
        /// The centre of the exit tile, in pixels.
        /// </summary>
        public static Point Exit;

        public static int TotalStars;

        /// <summary>
        /// When the current stretch of play time began.
        /// </summary>
        public static DateTime StartTime { get; set; } = DateTime.Now;

        public static Level Level;

        public static void LoadTiles(ContentManager content, LevelTypes levelType)
        {
            List<string> lines = new List<string>();

            using (Stream stream = TitleContainer.OpenStream(Path.Combine(content.RootDirectory, "Levels", levelType + ".txt")))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                        lines.Add(line);
                }
            }

            Tiles = new Tile[lines[0].Length, lines.Count];

            for (int y = 0; y < lines.Count; ++y)
            {
                if (lines[y].Length != lines[0].Length)
                    throw new Exception(String.Format("Line {0} of level {1} is not as long as the first.", y, levelType));

                for (int x = 0; x < lines[y].Length; ++x)
                {
                    Tiles[x, y] = LoadTile(content, lines[y][x], x, y);
                }
            }

            TotalStars = Stars.Count;
        }

        static Tile LoadTile(ContentManager content, char tileType, int x, int y)
        {
            switch (tileType)
            {
                case '.':
                    return new Tile(null, TileCollision.Passable);

                case '#':
                    return new Tile(content.Load<Texture2D>("Tiles/Block"), TileCollision.Impassable);

                case '-':
                    return new Tile(content.Load<Texture2D>("Tiles/Platform"), TileCollision.Platform);

                case '>':
                    return new Tile(content.Load<Texture2D>("Tiles/Speeder"), TileCollision.Speeder);

                case 'F':
                    return new Tile(content.Load<Texture2D>("Tiles/Finish"), TileCollision.Finish);

                case 'X':
                    Exit = new Point(x * Tile.Width + Tile.Width / 2, y * Tile.Height + Tile.Height / 2);
                    Distance = Exit.X;
                    return new Tile(content.Load<Texture2D>("Tiles/Exit"), TileCollision.Passable);

                // Level builds the runners and the gems on these tiles.
                case '1':
                    Player1Pos = new Vector2(x, y);
                    return new Tile(null, TileCollision.Passable);

                case '2':
                    Player2Pos = new Vector2(x, y);
                    return new Tile(null, TileCollision.Passable);

                case '*':
                    Stars.Add(new Vector2(x, y));
                    return new Tile(null, TileCollision.Passable);

                // An enemy stands on the bottom centre of its tile.
                case 'E':
                    Enemies.Add(new Enemy(content, new Vector2(x * Tile.Width + Tile.Width / 2, (y + 1) * Tile.Height), "Sprites/Enemies/Enemy"));
                    return new Tile(null, TileCollision.Passable);

                default:
                    throw new NotSupportedException(String.Format(
                        "Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }

        /// <summary>
        /// Builds the level from the loaded tiles, replacing the one before.
        /// </summary>
        public static void LoadLevel(IServiceProvider services, LevelTypes levelType)
        {
            if (Level != null)
                Level.Dispose();

            Level = new Level(services, levelType);
        }

        /// <summary>
        /// Empties the loaded level, with new lists, so the next LoadTiles starts clean.
        /// </summary>
        public static void ResetLevelVariables()
        {
            Tiles = null;
            Enemies = new List<Enemy>();
            Stars = new List<Vector2>();
            Player1Pos = Vector2.Zero;
            Player2Pos = Vector2.Zero;
            Distance = 0;
            Exit = Point.Zero;
            TotalStars = 0;
            StartTime = DateTime.Now;
        }
    }
}
