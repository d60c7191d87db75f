/*
 * Holds the one shared Stats instance that menus read for sound and award settings; InitStats
 * replaces it with a new Stats object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Platformer
{
    public static class PublicStats
    {
        public static Stats gameStats;

        public static void InitStats()
        {
            gameStats = new Stats();
        }
    }

}
