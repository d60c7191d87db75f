/*
 * Loads four songs and two sound effects from the Sounds content folder into static fields in one
 * call, so other code reads them from here instead of loading them again. The fields stay null
 * until LoadAudio has run.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Platformer
{
    /// <summary>
    /// The level songs and the shared sound effects, loaded once by the intro.
    /// </summary>
    static class PreloadAudio
    {
        public static Song BackgroundSong;
        public static Song PortalSong;
        public static Song DimensionsSong;
        public static Song SynchronicitySong;

        public static SoundEffect AwardSound;
        public static SoundEffect ExitReachedSound;

        /// <summary>
        /// Calling this again loads through the given manager and overwrites every field.
        /// </summary>
        public static void LoadAudio(ContentManager content)
        {
            BackgroundSong = content.Load<Song>("Sounds/Background");
            PortalSong = content.Load<Song>("Sounds/Portal");
            DimensionsSong = content.Load<Song>("Sounds/Dimensions");
            SynchronicitySong = content.Load<Song>("Sounds/Synchronicity");

            AwardSound = content.Load<SoundEffect>("Sounds/Award");
            ExitReachedSound = content.Load<SoundEffect>("Sounds/ExitReached");
        }
    }
}
