/*
 * Runs a clothes-matching round: a target outfit is shown in a bubble, and the child drags the
 * matching hanging item onto the basket hitarea. Load collects the clothes panels for each group
 * from Options, makes them draggable with the basket hitarea as their only drag receiver, and
 * records their home positions, the rope anchors and the rope splines. NextSet picks one of three
 * variants of a group's config, dresses every item in the group, and hangs the items at shuffled
 * anchors. The drag handlers then send a drop to Match or Missmatch. These share currentGroup,
 * lostAttempt and the Mila idle flag, so NextSet must run after Load and before any drag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.Emitters;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Script.NativeExecutor;
using WorldOfQualevia.Scripts.Behaviors.Shared;
using Moon.Framework.Objects.Models.Components;
using WorldOfQualevia.Scripts.Behaviors.DragDrop;

namespace WorldOfQualevia.Clothes
{
    public class FindClothes :  Behavior<GameScene, FindClothesShared>, ILoadBehavior, IUpdateBehavior
    {
        /// <summary>
        /// One draggable clothes panel plus the parts that HangClothes and the drag handlers
        /// animate.
        /// </summary>
        internal class XClothes
        {
            public VisualObject item { get; set; }

            /// <summary>
            /// The *_home vectors are the local positions of the clothes and pegs captured in Load;
            /// HangClothes animates these parts back to them.
            /// </summary>
            public Prefab clothes { get; set; }
            public Vector2 clothes_home { get; set; }
            public Prefab clothespeg0 { get; set; }
            public Vector2 clothespeg0_home { get; set; }
            public Prefab clothespeg1 { get; set; }
            public Vector2 clothespeg1_home { get; set; }
            public ParticlesEmitter drops { get; set; }

            /// <summary>
            /// Rope anchor the item currently hangs on; ClothesDragEnd returns the item here, and
            /// ShakeClothes may reassign it.
            /// </summary>
            public Dummy anchor { get; set; }

            /// <summary>
            /// True only for the item dressed with the variant's matching config in NextSet.
            /// </summary>
            public bool match { get; set; }

            /// <summary>
            /// Position of the panel in the pack at load time, restored by ResetClothesGroup.
            /// </summary>
            public Vector homePosition { get; set; }


            /// <summary>
            /// Set on a correct drop, so ClothesDragEnd does not pull the item back to its anchor
            /// while Match moves it into the basket.
            /// </summary>
            public bool placed { get; set; }
        }

        /// <summary>
        /// One rope spline; Load makes only the ropes marked main visible.
        /// </summary>
        internal class XRope
        {
            public Spline rope { get; set; }
            public bool main { private get; set; }
         }

        /// <summary>
        /// Items keyed by clothes group name, filled once in Load.
        /// </summary>
        private Dictionary<string, List<XClothes>> clothesList = new Dictionary<string, List<XClothes>>();
        /// <summary>
        /// Items of the running round, in shuffled order; every handler looks items up here.
        /// </summary>
        private List<XClothes> currentGroup;
        private List<ClothesGroupConfig> configList = new List<ClothesGroupConfig>();

        private List<Dummy> ropeAnchors = new List<Dummy>();
        private List<XRope> ropes = new List<XRope>();

        /// <summary>
        /// Sprite configs of the chosen variant; each index dresses one item, and index n from
        /// matchItems is the target.
        /// </summary>
        private Dictionary<string, int>[] currentTask;
        private Dictionary<string, int> targetConfig;
        
        /// <summary>
        /// Wrong drops since the round began or since the last rope shake; DinaAction branches on 1
        /// and 2.
        /// </summary>
        private int lostAttempt;

        private Dummy soundSource;
        /// <summary>
        /// Bubble that shows the target outfit; its children are named after the group configs.
        /// </summary>
        private Dummy intention;
        private Skeleton Mila;
        private Prefab Dina;

        private VisualObject hitarea;
        private Dummy basket;

        /// <summary>
        /// Palette for the peg bodies; each peg gets an independent random entry.
        /// </summary>
        private uint[] pegsColors = { 0xFFFFFFFF, 0xFF3030E0, 0xFF30B030, 0xFFE07030, 0xFF30D0F0 };

        private Random rand = new Random();

        private bool finalSet;

        /// <summary>
        /// Keeps the MilaFun loop running; Match clears it.
        /// </summary>
        private bool MilaFunIdle;

        /// <summary>
        /// Praise sounds not yet used; refilled when empty so that no praise repeats until all
        /// three have played.
        /// </summary>
        private List<string> praiseSounds = new List<string>();

        public void Load(LoadArgs e)
        {
            ConfigList list = new ConfigList();

            configList.Add(list.groupConfig0);
            configList.Add(list.groupConfig1);
            configList.Add(list.groupConfig2);

            // Every panel gets the same receiver list naming this hitarea, so a drop only reaches
            // ClothesDropToReceiver over the basket.
            hitarea = Scene.FindObjectByPath(Options.basketHitarea);
           
            // limit drag and drop of clothes to hitarea of basket
            var receivers = new List<DragReceiver>()
            {
                new DragReceiver()
                {
                    ObjectName = hitarea.Name
                }
            };

            // Builds one item list per group; a path that does not resolve to a UIPanel is
            // skipped, so a group can hold fewer items than configured.
            foreach (var grp in Options.clothesGroups._clothesGroup)
            {
                var items = new List<XClothes>();
                foreach(var prop in grp.clothesItem)
                {
                    UIPanel p = Scene.FindObjectByPath(prop.path) as UIPanel;
                    if (p != null)
                    {
                        p.Draggable = true;
                        p.UserInteractions = true;
                        // limit drag and drop of clothes to hitarea of basket
                        p.DragReceiversData = receivers;
                        // Only the child is dragged; ClothesDragStart hides the pegs because they
                        // stay put.
                        p.DragMode = DragMode.Child;
                        p.DragStartHandler = ClothesDragStart;
                        p.DragEndHandler = ClothesDragEnd;
                        p.DragHandler = ClothesDropToReceiver;

                        var clothes = p.FindObjectByName("clothes") as Prefab;
                        var peg0 = p.FindObjectByName("clothespeg0") as Prefab;
                        var peg1 = p.FindObjectByName("clothespeg1") as Prefab;

                        // Each peg is coloured independently, so the two pegs of one item may
                        // differ.
                        var peg0bd = peg0?.FindObjectByName("body");
                        peg0bd?.SetColorRgb(new Color(pegsColors[rand.Next(pegsColors.Length)]));
                        var peg1bd = peg1?.FindObjectByName("body"); 
                        peg1bd?.SetColorRgb(new Color(pegsColors[rand.Next(pegsColors.Length)]));

                        var drops = p.FindObjectByName("drops") as ParticlesEmitter;

                        // Home positions are read from the current transforms, so Load must run
                        // before anything moves these parts.
                        items.Add(new XClothes() { item = p, clothes = clothes, clothes_home = new Vector2(clothes.PositionX, clothes.PositionY), clothespeg0 = peg0, clothespeg0_home = new Vector2(peg0.PositionX, peg0.PositionY), clothespeg1 = peg1, clothespeg1_home = new Vector2(peg1.PositionX, peg1.PositionY), drops = drops, anchor = null, match = false, placed = false, homePosition = new Vector(p.PositionX, p.PositionY, p.PositionZ) });
                    }
                }

                // Dictionary.Add throws if two groups share a clothesName.
                clothesList.Add(grp.clothesName, items);
            }

            foreach (var anchor in Options.clothesAnchors.ropePin)
            {
                Dummy d = Scene.FindObjectByPath(anchor.path) as Dummy;
                if (d != null)
                {
                    ropeAnchors.Add(d);
                }
            }

            foreach (var prop in Options.ropes.rope)
            {
                Spline s = Scene.FindObjectByPath(prop.path) as Spline;
                if (s != null)
                {
                    // Only the main ropes start visible; ShakeRope flashes the others.
                    s.Visible = prop.main;
                    s.ImmediateRiseTransformChanged();

                    ropes.Add(new XRope() { rope = s, main = prop.main });
                }
            }

            soundSource = Scene.FindObjectByPath(Options.soundSource) as Dummy;

            intention = Scene.FindObjectByPath(Options.intention) as Dummy;
            // The bubble starts hidden and shrunk to 0.05 with zero duration, ready for the pop-in
            // at the end of NextSet.
            intention.Visible = false;
            intention.ScaleAnimation.SetScale(new Vector(0.05f, 0.05f, 1f), 0f);
            intention.ScaleAnimation.Start(0f);

            Mila = Scene.FindObjectByPath(Options.Mila) as Skeleton;
            Dina = Scene.FindObjectByPath(Options.Dina) as Prefab;
            basket = Scene.FindObjectByPath(Options.basket) as Dummy;
        }

        public void Update(UpdateArgs e)
        {

        }

        /// <summary>
        /// Starts a round for group id; final makes Match skip the fade and reset once the item is
        /// found.
        /// </summary>
        public async Task NextSet(string id, bool final = false)
        {
            finalSet = final;
            // Puts back the previous round's items before the new ones are picked; on the first
            // call currentGroup is null and nothing happens.
            ResetClothesGroup();
            lostAttempt = 0;

            // An unknown id returns here after the reset, so no new round starts.
            ClothesGroupConfig cfg = configList.Find(x => x.name == id);
            if (cfg == null) return;

            // Picks variant 0, 1 or 2, so cfg.config and cfg.matchItems need at least three
            // entries.
            int i = rand.Next(3);
            currentTask = (Dictionary < string, int >[])cfg.config[i].Clone();
            int n = cfg.matchItems[i];

            targetConfig = currentTask[n];
            // A new list holding the group's items, which is shuffled and reassigned below.
            currentGroup = new List<XClothes>(clothesList[cfg.name]);

            List<Dummy> randomAnchors = MathF.Randomize(ropeAnchors);
            // Shuffled config indexes 0 to 4; each item takes the next one, so a group has at most
            // five items and no index is used twice.
            List<int> t = MathF.Randomize(new List<int> { 0, 1, 2, 3, 4 });

            intention.Visible = false;
            intention.ScaleAnimation.SetScale(new Vector(0.05f, 0.05f, 1f), 0f);
            intention.ScaleAnimation.Start(0f);
            // set target config
            for (int j = 0; j < configList.Count; j++)
            {
                // Only the bubble child named after id is shown and dressed with the target; the
                // others are hidden.
                var _clothes = intention.FindObjectByName(configList[j].name) as Prefab;
                if (_clothes != null)
                {
                    _clothes.Visible = id == configList[j].name;
                    if (id == configList[j].name)
                    {
                        ConfigureClothes(_clothes, targetConfig);
                    }
                }
            }

            // configure clothes
            foreach (var item in currentGroup)
            {
                // Example: with n = 2 and shuffled t = [4, 2, 0, 1, 3], the first item gets config
                // 4 and the second gets config 2 and is the only match.
                ConfigureClothes(item.clothes, currentTask[t[0]]);
                item.match = n == t[0];
                t.RemoveAt(0);
            }

            // The order is shuffled again, so the anchor an item gets does not follow the order of
            // the configs; randomAnchors needs at least one anchor per item.
            currentGroup = MathF.Randomize(currentGroup);
            foreach (var item in currentGroup)
            {
                // Clothes and pegs start transparent; HangClothes fades them in.
                item.clothes.AlphaAnimation.SetAlpha(0f, 0f);
                item.clothes.AlphaAnimation.Start(0f);
                item.clothespeg0.AlphaAnimation.SetAlpha(0f, 0f);
                item.clothespeg0.AlphaAnimation.Start(0f);
                item.clothespeg1.AlphaAnimation.SetAlpha(0f, 0f);
                item.clothespeg1.AlphaAnimation.Start(0f);
                item.item.ImmediateRiseTransformChanged();
                item.item.PositionX = randomAnchors[0].PositionX;
                item.item.PositionY = randomAnchors[0].PositionY;
                item.item.PositionZ = randomAnchors[0].PositionZ;
                item.anchor = randomAnchors[0];
                randomAnchors.RemoveAt(0);
                item.item.ImmediateRiseTransformChanged();
            }

            soundSource?.FindComponent<SoundComponent>("SND_42_019")?.Play(false);

            foreach(var item in currentGroup)
            {
                // StartHangClothes does not wait for the hang, so the items start 0.15 apart and
                // their animations overlap.
                StartHangClothes(item);
                await Script.Wait(Scene, 0.15f);
            }

           SoundComponent snd = intention.FindComponent<SoundComponent>("SND_11_013");
            snd?.Play(false);
            await Script.Wait(Scene, 0.5f);
            intention.Visible = true;

            // Pop-in: the bubble grows to 1.1 over 0.2, then settles to 1.0 over 0.1.
            intention.ScaleAnimation.SetScale(new Vector(1.1f, 1.1f, 1f), 0.2f);
            await intention.ScaleAnimation.StartAsync(0f);
            intention.ScaleAnimation.SetScale(new Vector(1f, 1f, 1f), 0.1f);
            await intention.ScaleAnimation.StartAsync(0f);

            // Starts Mila's idle loop; it runs until Match clears the flag.
            MilaFunIdle = true;
            MilaFun();
        }

        /// <summary>
        /// Sets each sprite child named by a key to the image named by the key followed by its
        /// value, e.g. key "K" with value 2 gives image "K2"; keys with no matching child are
        /// ignored.
        /// </summary>
        private void ConfigureClothes(Prefab p, Dictionary<string, int> cfg)
        {
            foreach(var i in cfg)
            {
                SpriteItem si = p.FindObjectByName(i.Key) as SpriteItem;
                if (si != null)
                {
                    si.SetSpriteImage(i.Key + i.Value);
                }
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper, so NextSet can stagger the hangs without awaiting each one.
        /// </summary>
        private async void StartHangClothes(XClothes p)
        {
            await HangClothes(p);
        }

        /// <summary>
        /// Starts the clothes 30 right and 150 below home, tilted, and the pegs 10 outward and 50
        /// up. The clothes then straighten, fade in and slide home in 0.15; after that the pegs
        /// fade in and close in 0.1, and then the drops emitter starts.
        /// </summary>
        private async Task HangClothes(XClothes p)
        {
            p.clothespeg0.PositionX = p.clothespeg0_home.x - 10f;
            p.clothespeg0.PositionY = p.clothespeg0_home.y + 50f;
            p.clothespeg1.PositionX = p.clothespeg1_home.x + 10f;
            p.clothespeg1.PositionY = p.clothespeg1_home.y + 50f;
            p.clothes.PositionX = p.clothes_home.x + 30f;
            p.clothes.PositionY = p.clothes_home.y - 150f;
            p.clothes.Rotation = -0.34906587f;
            p.clothespeg0.ImmediateRiseTransformChanged();
            p.clothespeg1.ImmediateRiseTransformChanged();
            p.clothes.ImmediateRiseTransformChanged();

            float time = 0.15f;
            p.clothes.RotateAnimation.SetRotate(0f, time);
            p.clothes.RotateAnimation.Start(0f);
            p.clothes.AlphaAnimation.SetAlpha(1f, time);
            p.clothes.AlphaAnimation.Start(0f);
            p.clothes.TranslateAnimation.SetTranslate(new Vector(p.clothes_home.x, p.clothes_home.y, 0f), time);
            await p.clothes.TranslateAnimation.StartAsync(0f);

            time = 0.1f;
            p.clothespeg0.AlphaAnimation.SetAlpha(1f, time);
            p.clothespeg0.AlphaAnimation.Start(0f);
            p.clothespeg1.AlphaAnimation.SetAlpha(1f, time);
            p.clothespeg1.AlphaAnimation.Start(0f);
            p.clothespeg0.TranslateAnimation.SetTranslate(new Vector(p.clothespeg0_home.x, p.clothespeg0_home.y, p.clothespeg0.PositionZ), time);
            p.clothespeg0.TranslateAnimation.Start(0f);
            p.clothespeg1.TranslateAnimation.SetTranslate(new Vector(p.clothespeg1_home.x, p.clothespeg1_home.y, p.clothespeg1.PositionZ), time);
            await p.clothespeg1.TranslateAnimation.StartAsync(0f);

            Emitter.Start(p.drops);
        }

        /// <summary>
        /// Undoes what a round leaves on its items: position in the pack, the 0.25 scale and hiding
        /// from Match, hidden pegs, disabled input, the placed flag and running drops.
        /// </summary>
        private void ResetClothesGroup()
        {
            if (currentGroup == null || currentGroup.Count == 0) return;
            
            // reset current running clothes group to their initial position in the pack
            foreach(var i in currentGroup)
            {
                i.item.PositionX = i.homePosition.x;
                i.item.PositionY = i.homePosition.y;
                i.item.PositionZ = i.homePosition.z;
                i.item.ScaleX = 1f;
                i.item.ScaleY = 1f;
                i.item.Visible = true;
                i.clothespeg0.Visible = true;
                i.clothespeg1.Visible = true;
                i.item.UserInteractions = true;
                i.placed = false;
                i.item.ImmediateRiseTransformChanged();
                Emitter.Stop(i.drops);
            }
        }

        /// <summary>
        /// Waits rand.Next(2, 5), i.e. 2, 3 or 4, and then checks the flag. If it is still set, the
        /// idle animation plays and the method calls itself again, so clearing MilaFunIdle ends the
        /// loop after the current wait.
        /// </summary>
        private async void MilaFun()
        {
            await Script.Wait(Scene, rand.Next(2, 5));
            if (!MilaFunIdle) return;
            SkeletonAnimation anim = Mila.FindComponent<SkeletonAnimation>("MV_SC40_MILA_DEF");    
            await anim?.StartAsync(0f);
            MilaFun();
        }

        public void ClothesDragStart(VisualControl vc, DragData data)
        {
            // if child is being dragged, hide two pegs that are sticky (and cannot be dragged directly)
            ((Prefab)vc.FindObjectByName("clothespeg0")).Visible = false;
            ((Prefab)vc.FindObjectByName("clothespeg1")).Visible = false;
            // Moves the panel to a fixed depth while it is dragged; ClothesDragEnd restores the
            // anchor's depth.
            vc.PositionZ = -0.33f;
            vc.ImmediateRiseTransformChanged();
        }

        /// <summary>
        /// Flies an unplaced item back to its anchor. The duration grows with the XY distance: 800
        /// units gives 0.4.
        /// </summary>
        public async void ClothesDragEnd(VisualControl vc, DragData data)
        {
            XClothes xc = currentGroup.Find(x => x.item == vc);
            if (xc.placed) return;
            float l = (vc.AbsolutePosition - xc.anchor.AbsolutePosition).GetLengthXY();
            float time = l * 0.0005f;

            vc.ImmediateRiseTransformChanged();
            // The current depth is kept during the flight and replaced by the anchor's only after
            // it lands.
            Vector home = new Vector(xc.anchor.PositionX, xc.anchor.PositionY, vc.PositionZ);
            vc.TranslateAnimation.SetTranslate(home, time);
            await vc.TranslateAnimation.StartAsync(0f);
            vc.PositionZ = xc.anchor.PositionZ;

            // return hidden pegs
            xc.clothespeg0.Visible = true;
            xc.clothespeg1.Visible = true;

            vc.ImmediateRiseTransformChanged();
        }

        /// <summary>
        /// A match marks the item placed before Match runs; the return value is false in both
        /// branches.
        /// </summary>
        public bool ClothesDropToReceiver(VisualControl clothes, DragData data)
        {
            XClothes xc = currentGroup.Find(x => x.item == clothes);

            if (xc.match)
            {
                xc.placed = true;
                Match(clothes);
            }
            else
            {
                Missmatch(clothes);
            }

            return false;
        }

        private async void Missmatch(VisualControl clothes)
        {
            // The counter drives DinaAction: the first miss gets a short animation, the second
            // gets the rope shake.
            lostAttempt++;
            PlaySound(soundSource, "SND_12_016");
            await DinaAction();
        }

        /// <summary>
        /// Handles a correct drop: the item goes into the basket, the round's visuals are cleared,
        /// Mila praises, and clothesFound is raised.
        /// </summary>
        private async void Match(VisualControl clothes)
        {
            // disable interaction
            SetEnabled(false);
            MilaFunIdle = false;
            PlaySound(soundSource, "SND_12_010");
            // drop into basket
            float time = 0.15f;
            // Lifts the item 350 above the hitarea, pauses, then shrinks it to 0.25 while it drops
            // onto the hitarea, and hides it.
            var home = new Vector(hitarea.PositionX, hitarea.PositionY + 350f, -0.302f);
            clothes.TranslateAnimation.SetTranslate(home, time);
            await clothes.TranslateAnimation.StartAsync(0f);
            await Script.Wait(Scene, 0.3f);
            clothes.ScaleAnimation.SetScale(new Vector(0.25f, 0.25f, 1f), time);
            home = new Vector(hitarea.PositionX, hitarea.PositionY, -0.302f);
            clothes.TranslateAnimation.SetTranslate(home, time);
            clothes.ScaleAnimation.Start();
            await clothes.TranslateAnimation.StartAsync(0f);
            clothes.Visible = false;

            // shake basket
            await ShakeBasket();

            // hide intention
            intention.ScaleAnimation.SetScale(new Vector(0.05f, 0.05f, 1.0f), 0.2f);
            await intention.ScaleAnimation.StartAsync(0f);
            intention.Visible = false;

            // Hides every group child of the bubble so the next round starts from a clean bubble.
            for (int i = 0; i < configList.Count; i++)
            {
                ((Prefab)intention.FindObjectByName(configList[i].name)).Visible = false;
            }

            // reset Mila to default idle
            SkeletonAnimation anim = Mila.FindComponent<SkeletonAnimation>("MV_SC40_MILA_DEF");
            anim?.Stop();

            // play praise Sounds
            if (praiseSounds.Count == 0)
            {
                praiseSounds.AddRange(new string[] { "mila_praise0", "mila_praise1", "mila_praise2" });
            }
            // Draws without replacement: the first match picks from three sounds, the next from
            // the two left, then the last, and then the list refills.
            int m = rand.Next(praiseSounds.Count);
            string nm = praiseSounds[m];
            praiseSounds.Remove(nm);
            SoundComponent snd = Mila.FindComponent<SoundComponent>(nm);
            await Entity.Talk(snd, Mila.FindComponent<SkeletonAnimation>("MV_SC40_MILA_TALK"));

            // On the final set the found item stays hidden and every item stays disabled;
            // otherwise the reset happens behind a fade to black (1) and back (0), each taking
            // 0.5.
            if (!finalSet)
            {
                // screen fade in, start new round
                await Options.screenBlackOut.Rise(Scene, new Dictionary<string, object>()
                {
                    {"value", 1f },
                    {"time", 0.5f }
                });

                // reset clothes to initial position
                ResetClothesGroup();

                // screen fade out
                await Options.screenBlackOut.Rise(Scene, new Dictionary<string, object>()
                {
                     {"value", 0f },
                    {"time", 0.5f }
                });
            }

            await Options.clothesFound.Rise(Scene);
        }
        private void PlaySound(BasicSceneObject source, string soundName)
        {
            SoundComponent sound = source.FindComponent<SoundComponent>(soundName);
            sound.Play();
        }

        /// <summary>
        /// Swings the basket side to side with shrinking steps. dx goes 20, 11, 6.05, 3.33 and
        /// stops when it reaches 1.83, so there are four swings lasting 0.15, 0.0825, 0.045 and
        /// 0.025. The angle shrinks by 0.75 each time, and factor flips the X side.
        /// </summary>
        private async Task ShakeBasket()
        {
            float dAngle = 0.34906587f;
            float dx = 20f;

            int factor = 1;

            while (MathF.Abs(dx) > 2f)
            {
                dAngle *= factor;

                float time = dx * 0.0075f;
                basket.RotateAnimation.SetRotate(dAngle, time);
                // X is set as an absolute value, and the final reset writes 0, so the basket rests
                // at X 0.
                basket.TranslateAnimation.SetTranslate(new Vector(factor * dx, basket.PositionY, basket.PositionZ), time);
                basket.RotateAnimation.Start();
                await basket.TranslateAnimation.StartAsync(0f);

                dAngle *= 0.75f;
                dx *= 0.55f;
                factor *= -1;
            }

            basket.Rotation = 0f;
            basket.PositionX = 0f;
            basket.ImmediateRiseTransformChanged();
        }

        /// <summary>
        /// The first miss plays Dina's fullTrack animation. The second disables input, flies Dina
        /// in, shakes the ropes, reshuffles the clothes, flies her out, clears the counter and
        /// enables input again.
        /// </summary>
        private async Task DinaAction()
        {
            if (lostAttempt == 1)
            {
                await Dina.FindComponent<TransformAnimation>("fullTrack")?.StartAsync();
            }
            else if (lostAttempt == 2)
            {
                SetEnabled(false);

                await Dina?.FindComponent<TransformAnimation>("flyIn")?.StartAsync();

                Skeleton Dina_S = Dina?.FindObjectByName("Dina") as Skeleton;
                Dina_S?.FindComponent<SkeletonAnimation>("handUp")?.Start();

                await Script.Wait(Scene, Options.delayShakeRope);

                // Not awaited; the rope flashes run during the clothes flight and the 0.75 wait.
                StartShakeRope(3);

                ShakeClothes();

                await Script.Wait(Scene, 0.75f);

                await Dina?.FindComponent<TransformAnimation>("flyOut")?.StartAsync();
                lostAttempt = 0;
                SetEnabled(true);
            }
        }

        private async void StartShakeRope(int n)
        {
            await ShakeRope(n);
        }

        /// <summary>
        /// Flashes ropes in the order 3,4,3,2,1,0,1,2, repeated until there are cyclesNum*8 steps,
        /// so at least five ropes are needed. Each step waits a little less: with 3 cycles, 24
        /// steps start at 0.03, shrink by 0.85 each time and total about 0.2.
        /// </summary>
        private async Task ShakeRope(int cyclesNum)
        {
            int ropeNum = 0;
            List<int> seq = new List<int> { 3, 4, 3, 2, 1, 0, 1, 2 };
            float time = 0.01f * cyclesNum;

            List<int> ropeAnim = new List<int>();
            while (ropeAnim.Count < cyclesNum * seq.Count)
            {
                ropeAnim.AddRange(seq);
            }

            while (ropeNum < ropeAnim.Count)
            {
                Spline rope = ropes[ropeAnim[ropeNum]].rope;
                rope.Visible = true;
                await Script.Wait(Scene, time);
                ropeNum++;
                time *= 0.85f;
                // Every flashed rope is hidden after its wait except on the last step, which
                // leaves ropes[2] visible because it ends the sequence.
                rope.Visible = (ropeNum == ropeAnim.Count);
            }
        }

        /// <summary>
        /// Gives each item a different anchor, drawn without replacement from a copy of all
        /// anchors. If only the item's own anchor is left, it keeps it and may share an anchor with
        /// another item.
        /// </summary>
        private void ShakeClothes()
        {
            List<Dummy> anchors = new List<Dummy>(ropeAnchors);
            foreach(var i in currentGroup)
            {
                var anc = anchors.FindAll(x => x != i.anchor);
                if (anc.Count > 0)
                {
                    Dummy d = anc[rand.Next(0, anc.Count)];
                    anchors.Remove(d);
                    i.anchor = d;
                }
            }

            int n = 0;
            foreach(var i in currentGroup)
            {
                // Each item arcs through a point halfway along X, 200 to 349 above or below the
                // new anchor. Its depth drops 0.003 per item so the flying items stay layered. t
                // is 0.30 to 0.58, e.g. rand 20 gives 0.4.
                float x = 0.5f * (i.item.PositionX + i.anchor.PositionX);
                float sn = rand.Next(0, 100) < 50 ? 1f : -1f;
                float _y = i.anchor.PositionY + sn * rand.Next(200, 350);
                i.item.PositionZ -= n * 0.003f;
                Vector v0 = new Vector(x, _y, i.item.PositionZ);
                float t = 2f * rand.Next(15, 30) * 0.01f;
                Vector v1 = new Vector(i.anchor.AbsolutePosition.x, i.anchor.AbsolutePosition.y, i.item.PositionZ);
                
                MoveTo(i, v0, v1, t);
                n++;
            }
        }

        /// <summary>
        /// Two legs of t each, first to v0 and then to v1, while the item makes one full turn in a
        /// random direction over 2t. Afterwards rotation and depth are set to rest values and the
        /// pegs are shown again. It is not awaited, so all items fly at once.
        /// </summary>
        private async void MoveTo(XClothes p, Vector v0, Vector v1, float t)
        {
            p.clothespeg0.Visible = false;
            p.clothespeg1.Visible = false;

            VisualObject item = p.item;
            float s = rand.Next(0, 100) < 50 ? 1f : -1f;
            float angle = s * 2f * MathF.PI;
            item.RotateAnimation.SetRotate(angle, 2f * t);
            item.RotateAnimation.Start();
            item.TranslateAnimation.SetTranslate(v0, t);
            await item.TranslateAnimation.StartAsync();
            item.TranslateAnimation.SetTranslate(v1, t);
            await item.TranslateAnimation.StartAsync();
            item.Rotation = 0f;
            item.PositionZ = p.anchor.PositionZ;

            p.clothespeg0.Visible = true;
            p.clothespeg1.Visible = true;
            p.item.ImmediateRiseTransformChanged();
        }

        /// <summary>
        /// Affects only the items of currentGroup.
        /// </summary>
        private void SetEnabled(bool val)
        {
            foreach(var i in currentGroup)
            {
                i.item.UserInteractions = val;
            }
        }
    }
}
