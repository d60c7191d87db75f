/*
 * Tells the two players apart: Level gives Red to the start tile '1' and Purple to '2'.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Platformer
{
    public enum PlayerType
    {
        Red,
        Purple
    }
}
