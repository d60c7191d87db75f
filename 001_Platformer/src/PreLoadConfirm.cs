/*
 * Holds flags and the chosen player index shared across screens; GameplayScreen uses p for Guide
 * and loading calls, isSelecting as a pause trigger and hasSaveDevice before saving.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platformer
{
    public static class PreLoadConfirm
    {

        public static void StartInitLoad()
        {
            initLoad = false;
        }

        public static bool initLoad = true;
        public static bool isOnPressA = true;
        public static bool isSelecting = false;
        public static bool hasSaveDevice = false;

        public static PlayerIndex p;
    }
}
