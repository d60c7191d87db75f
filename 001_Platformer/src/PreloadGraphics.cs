/*
 * Loads shared game assets once and hands them out through static read-only getters. LoadGraphics
 * stores the content manager, then runs four loaders that fill the particle engines, the
 * background layers, the fonts and bar textures, and the award and overlay textures. Each getter
 * returns whatever its field holds, so it yields null until LoadGraphics has run. Calling
 * LoadGraphics again replaces the values with what the content manager returns at that time. Only
 * this class writes these fields.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platformer {
    /// <summary>
    /// The class is not static but has no instance members, so all of its state lives in the static
    /// fields and is shared by the whole program.
    /// </summary>
    class PreloadGraphics {
        //preloaded assets
        static ContentManager content;
        /// <summary>
        /// The engine fields come in pairs of separate objects, and LoadParticleEngines builds each
        /// pair from one shared texture list.
        /// </summary>
        static ExplodeEngine explodeEngine;
        static DustEngine dustEngine;
        static ExplodeEngine explodeEngine2;
        static DustEngine dustEngine2;
        static Layer[] layers;
        static SpriteFont hudFont;
        static SpriteFont hudFont2;
        static Texture2D bronze, silver, gold;
        static Texture2D progressTab, progressTab2, progressBackBar, progressTopBar, progressBackBar2, progressTopBar2, progressTopBar2Grey;
        static Texture2D trialBeam;
        static Texture2D completeBlack, playtimeBlack, distanceBlack, deathBlack, boltBlack, jumpBlack, goldBlack, silverBlack, bronzeBlack;
        static Texture2D completeTex, playtimeTex, distanceTex, deathsTex, boltsTex, jumpsTex;
        static Texture2D bumperLeft, bumperRight, buttonA;
        static Texture2D basicsBlack, starvationBlack, switchingBlack, speedBlack;
        static Texture2D awarded;
        static Texture2D infinity;

        /// <summary>
        /// Content must be assigned before the loaders, because all four read it; a null manager
        /// makes the first Load call throw NullReferenceException. ContentManager.Load throws
        /// ContentLoadException for a missing asset, which stops the sequence at that point. Any
        /// fields not yet reached keep their previous values, which are null on the first call.
        /// </summary>
        public static void LoadGraphics(ContentManager content)
        {
            Content = content;
            LoadParticleEngines();
            LoadLayers();
            LoadUI();
            LoadProgress();
        }

        /// <summary>
        /// Fills the textures behind the getters JumpsTex through ButtonA; Infinity is loaded by
        /// LoadUI instead.
        /// </summary>
        private static void LoadProgress()
        {
            // ContentManager caches assets by name, so these six loads and the load of awarded
            // below all return the same Texture2D object. Disposing it through one getter
            // therefore affects all seven.
            jumpsTex = content.Load<Texture2D>("Sprites/Awards/completeTraining");
            boltsTex = content.Load<Texture2D>("Sprites/Awards/completeTraining");
            deathsTex = content.Load<Texture2D>("Sprites/Awards/completeTraining");
            distanceTex = content.Load<Texture2D>("Sprites/Awards/completeTraining");
            playtimeTex = content.Load<Texture2D>("Sprites/Awards/completeTraining");
            completeTex = content.Load<Texture2D>("Sprites/Awards/completeTraining");
            //black.
            bronzeBlack = content.Load<Texture2D>("Sprites/Awards/bronzeBlack");
            silverBlack = content.Load<Texture2D>("Sprites/Awards/silverBlack");
            goldBlack = content.Load<Texture2D>("Sprites/Awards/goldBlack");
            jumpBlack = content.Load<Texture2D>("Sprites/Awards/jumpBlack");
            boltBlack = content.Load<Texture2D>("Sprites/Awards/boltBlack");
            deathBlack = content.Load<Texture2D>("Sprites/Awards/deathBlack");
            distanceBlack = content.Load<Texture2D>("Sprites/Awards/distanceBlack");
            playtimeBlack = content.Load<Texture2D>("Sprites/Awards/playtimeBlack");
            completeBlack = content.Load<Texture2D>("Sprites/Awards/completeBlack");
            basicsBlack = content.Load<Texture2D>("Sprites/Awards/basicsBlack");
            starvationBlack = content.Load<Texture2D>("Sprites/Awards/starvationBlack");
            switchingBlack = content.Load<Texture2D>("Sprites/Awards/switchingBlack");
            speedBlack = content.Load<Texture2D>("Sprites/Awards/speedBlack");
            //awards
            awarded = content.Load<Texture2D>("Sprites/Awards/completeTraining");

            //overlays
            bumperLeft = content.Load<Texture2D>("Overlays/BumperLeft");
            bumperRight = content.Load<Texture2D>("Overlays/BumperRight");
            buttonA = content.Load<Texture2D>("Overlays/ButtonA");
        }

        private static void LoadUI()
        {
            // This method reads the field content directly, which is the same reference that the
            // Content property returns.
            hudFont = content.Load<SpriteFont>("Fonts/Calibri");
            hudFont2 = content.Load<SpriteFont>("aharoni2");

            // These medal textures are separate assets from bronzeBlack, silverBlack and
            // goldBlack, which are loaded in LoadProgress.
            bronze = content.Load<Texture2D>("Sprites/Awards/bronze");
            silver = content.Load<Texture2D>("Sprites/Awards/silver");
            gold = content.Load<Texture2D>("Sprites/Awards/gold");

            progressTab = content.Load<Texture2D>("Overlays/ProgressTab");
            progressTab2 = content.Load<Texture2D>("Overlays/ProgressTabLeft");
            progressBackBar = content.Load<Texture2D>("Overlays/ProgressBackBar");
            progressTopBar = content.Load<Texture2D>("Overlays/ProgressTopBar");
            progressBackBar2 = content.Load<Texture2D>("Overlays/ProgressBackBarEnergy");
            progressTopBar2 = content.Load<Texture2D>("Overlays/ProgressBackBar2");
            progressTopBar2Grey = content.Load<Texture2D>("Overlays/ProgressTopBar2Grey");
            infinity = content.Load<Texture2D>("Overlays/Infinity");

            trialBeam = content.Load<Texture2D>("Overlays/TrialBeam");
        }

        private static void LoadParticleEngines()
        {
            // Each list holds one texture, and the same List object is passed to both engines of a
            // pair.
            List<Texture2D> textures = new List<Texture2D>();
            List<Texture2D> smokes = new List<Texture2D>();
            textures.Add(Content.Load<Texture2D>("Sprites/Particles/part2"));
            smokes.Add(Content.Load<Texture2D>("Sprites/Particles/smoke"));
            // Each engine is created at Vector2.Zero, and this class never moves them.
            explodeEngine = new ExplodeEngine(textures, Vector2.Zero);
            dustEngine = new DustEngine(smokes, Vector2.Zero);
            explodeEngine2 = new ExplodeEngine(textures, Vector2.Zero);
            dustEngine2 = new DustEngine(smokes, Vector2.Zero);
        }

        private static void LoadLayers()
        {
            // The third Layer argument is a float for each layer. It is 0 for the background and
            // ray layers and rises from 0.002 to 0.1 through the cloud layers in the order they
            // are added. The int 0 for the ray layer converts implicitly.
            layers = new Layer[7];
            layers[0] = new Layer(Content, "Backgrounds/Background", 0f);
            layers[1] = new Layer(Content, "Backgrounds/Cloud3", 0.002f);
            layers[2] = new Layer(Content, "Backgrounds/Cloud2", 0.006f);
            layers[3] = new Layer(Content, "Backgrounds/Cloud1", 0.02f);
            layers[4] = new Layer(Content, "Backgrounds/BigCloud", 0.1f);
            layers[5] = new Layer(Content, "Backgrounds/Ray", 0);
        }

        #region get set

        /// <summary>
        /// This property is private, so only this class sets the content manager.
        /// LoadParticleEngines and LoadLayers read it through this property, while LoadProgress and
        /// LoadUI use the field, and both give the same reference.
        /// </summary>
        static ContentManager Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
        /// <summary>
        /// Returns a single engine object, so every caller gets the same instance; it is only
        /// recreated if LoadGraphics runs again.
        /// </summary>
        public static ExplodeEngine ExplodeEngine
        {
            get
            {
                return explodeEngine;
            }
        }
        /// <summary>
        /// A second engine object, distinct from ExplodeEngine but built from the same texture
        /// list.
        /// </summary>
        public static ExplodeEngine ExplodeEngine2
        {
            get
            {
                return explodeEngine2;
            }
        }
        /// <summary>
        /// Built from the smoke texture list; DustEngine2 shares that list but is a separate
        /// object.
        /// </summary>
        public static DustEngine DustEngine
        {
            get
            {
                return dustEngine;
            }
        }
        public static DustEngine DustEngine2
        {
            get
            {
                return dustEngine2;
            }
        }
        /// <summary>
        /// Returns the array itself, not a copy, so a caller that stores into a slot changes what
        /// every later caller of Layers sees.
        /// </summary>
        public static Layer[] Layers
        {
            get
            {
                return layers;
            }
        }
        /// <summary>
        /// This font is loaded from the Fonts folder in LoadUI, while HudFont2 comes from an asset
        /// at the content root.
        /// </summary>
        public static SpriteFont HudFont
        {
            get
            {
                return hudFont;
            }
        }
        public static SpriteFont HudFont2
        {
            get
            {
                return hudFont2;
            }
        }
        public static Texture2D Bronze
        {
            get
            {
                return bronze;
            }
        }
        public static Texture2D Silver
        {
            get
            {
                return silver;
            }
        }
        public static Texture2D Gold
        {
            get
            {
                return gold;
            }
        }
        public static Texture2D ProgressTab
        {
            get
            {
                return progressTab;
            }
        }
        public static Texture2D ProgressTab2
        {
            get
            {
                return progressTab2;
            }
        }
        public static Texture2D ProgressBackBar
        {
            get
            {
                return progressBackBar;
            }
        }
        public static Texture2D ProgressTopBar
        {
            get
            {
                return progressTopBar;
            }
        }
        public static Texture2D ProgressBackBar2
        {
            get
            {
                return progressBackBar2;
            }
        }
        public static Texture2D ProgressTopBar2
        {
            get
            {
                return progressTopBar2;
            }
        }
        public static Texture2D ProgressTopBar2Grey
        {
            get
            {
                return progressTopBar2Grey;
            }
        }
        /// <summary>
        /// Loaded last in LoadUI, so it stays null if any earlier load in that method throws.
        /// </summary>
        public static Texture2D TrialBeam
        {
            get
            {
                return trialBeam;
            }
        }

        /// <summary>
        /// Returns the same cached object as BoltsTex, DeathsTex, DistanceTex, PlaytimeTex,
        /// CompleteTex and Awarded, since all of them load one asset name.
        /// </summary>
        public static Texture2D JumpsTex
        {
            get
            {
                return jumpsTex;
            }
        }

        public static Texture2D BoltsTex
        {
            get
            {
                return boltsTex;
            }
        }

        public static Texture2D DeathsTex
        {
            get
            {
                return deathsTex;
            }
        }

        public static Texture2D DistanceTex
        {
            get
            {
                return distanceTex;
            }
        }

        public static Texture2D PlaytimeTex
        {
            get
            {
                return playtimeTex;
            }
        }

        public static Texture2D CompleteTex
        {
            get
            {
                return completeTex;
            }
        }

        /// <summary>
        /// Loaded in LoadProgress, unlike Bronze, which LoadUI fills from a different asset.
        /// </summary>
        public static Texture2D BronzeBlack
        {
            get
            {
                return bronzeBlack;
            }
        }

        public static Texture2D SilverBlack
        {
            get
            {
                return silverBlack;
            }
        }

        public static Texture2D GoldBlack
        {
            get
            {
                return goldBlack;
            }
        }

        public static Texture2D JumpBlack
        {
            get
            {
                return jumpBlack;
            }
        }

        public static Texture2D BoltBlack
        {
            get
            {
                return boltBlack;
            }
        }

        public static Texture2D DeathBlack
        {
            get
            {
                return deathBlack;
            }
        }

        public static Texture2D DistanceBlack
        {
            get
            {
                return distanceBlack;
            }
        }

        public static Texture2D PlaytimeBlack
        {
            get
            {
                return playtimeBlack;
            }
        }

        public static Texture2D CompleteBlack
        {
            get
            {
                return completeBlack;
            }
        }

        /// <summary>
        /// BasicsBlack through SpeedBlack each come from a distinct asset loaded in LoadProgress.
        /// </summary>
        public static Texture2D BasicsBlack
        {
            get
            {
                return basicsBlack;
            }
        }

        public static Texture2D StarvationBlack
        {
            get
            {
                return starvationBlack;
            }
        }

        public static Texture2D SwitchingBlack
        {
            get
            {
                return switchingBlack;
            }
        }

        public static Texture2D SpeedBlack
        {
            get
            {
                return speedBlack;
            }
        }

        /// <summary>
        /// Same object as JumpsTex, so calling SetData on it also changes what JumpsTex returns.
        /// </summary>
        public static Texture2D Awarded
        {
            get
            {
                return awarded;
            }
        }

        /// <summary>
        /// BumperLeft, BumperRight and ButtonA are filled at the end of LoadProgress, after all the
        /// award textures.
        /// </summary>
        public static Texture2D BumperLeft
        {
            get
            {
                return bumperLeft;
            }
        }

        public static Texture2D BumperRight
        {
            get
            {
                return bumperRight;
            }
        }

        public static Texture2D ButtonA
        {
            get
            {
                return buttonA;
            }
        }

        /// <summary>
        /// Loaded in LoadUI, which runs before LoadProgress, so this texture is already set even if
        /// LoadProgress throws.
        /// </summary>
        public static Texture2D Infinity
        {
            get
            {
                return infinity;
            }
        }

        #endregion
    }
}
