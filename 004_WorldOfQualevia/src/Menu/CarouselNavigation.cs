/*
 * Turns a set of section emblems into a drag-driven carousel. Load builds one GameSectionKit for
 * each configured section that has both an emblem and a background, places each emblem on an
 * ellipse by its angle, and starts its bobbing. Motion turns horizontal drags into an extra angle
 * shared by all sections: once the drag passes half the spacing between sections it commits a
 * one-step turn, and a release before that springs back. Update animates either case through
 * AutoRotate, keyed on rotationStatus, while ShiftIndex and ChangeBackground keep indexCurrent,
 * indexPrevious and the visible background and title in step. SetAngle and currentTOD let scripts
 * jump to or read the selected section.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Utilities;

namespace WorldOfQualevia.Menu {
    public class CarouselNavigation: Behavior<GameScene, CarouselNavigationShared>, ILoadBehavior, IUpdateBehavior, IMotionBehavior {

        private List<GameSectionKit> sectionItems = new List<GameSectionKit>();
        private GameScene gameScene;
        private GameSectionKit currentSection;
        /// <summary>
        /// Clone of the GUI "joker" prefab that holds every section's title label; labels are
        /// looked up through it with ?., so they are null when the prefab is not found.
        /// </summary>
        private Prefab titleHolder;

        // текущий и предыдущий индекс элемента в массиве sectionItems
        int indexCurrent, indexPrevious;

        // ось X позиции тапа
        float touchX;
        /// <summary>
        /// Extra rotation in degrees added on top of every section's base angle during a drag or
        /// auto-rotation; its sign is the turn direction, and each touch down resets it to 0.
        /// </summary>
        float incrementAngle;
        // угловая скорость поворота контейнера
        float angularVelocity;
        // Максимальный угол, на который можно повернуть эмблемы
        float manualTurnMax;

        /// <summary>
        /// rotationStatus takes one of these values: DISABLED is idle and is the only state that
        /// accepts drags, COMPLETE_ROTATION animates a committed turn, and TURN_BACK eases an
        /// unfinished drag back to 0.
        /// </summary>
        const string COMPLETE_ROTATION = "complete";
        const string TURN_BACK = "back";
        const string DISABLED = "disabled";

        /// <summary>
        /// Cleared when a drag commits a turn, so further moves in the same touch are ignored;
        /// TouchUp sets it again.
        /// </summary>
        bool manualRotation;
        string rotationStatus;


        /// <summary>
        /// Вызывается при создании сцены с текущим поведением
        /// </summary>
        public void Load(LoadArgs e) {
            gameScene = Scene as GameScene;

            var c = gameScene.Gui.FindObjectByName("joker") as Prefab;
            titleHolder = c?.FastClone();
            Script.SetPrefabScene(titleHolder, "navigation_titles");

            int i = 0;
            foreach(var gs in Options.gameSectons) {
                var emblemObj = gameScene.FindObjectByPath(gs.emblem);
                var backgr = gameScene.FindObjectByPath(gs.background);

                if (titleHolder != null) {
                    titleHolder.PositionX = Options.titleX; 
                    titleHolder.PositionY = Options.titleY;
                    titleHolder.PositionZ = -0.1f;
                    titleHolder.ImmediateRiseTransformChanged();
                }

                // Sections missing an emblem or background are skipped, so sectionItems can be
                // shorter than gameSectons; ShiftIndex wraps by sectionItems.Count.
                if (emblemObj != null && backgr != null) {
                    emblemObj.ScaleX = emblemObj.ScaleY = Options.emblemInitScale;
                    emblemObj.ImmediateRiseTransformChanged();
                    // Only loop index 0 starts visible; every other background and title starts at
                    // opacity 0.
                    Entity.SetOpacity(backgr, i == 0 ? 1 : 0, 0);

                    var label = titleHolder?.FindObjectByName(gs.title);
                    Entity.SetOpacity(label, i == 0 ? 1 : 0, 0);

                    // The base angle grows by angleOffset for each configured section counted by
                    // i, so a skipped section leaves its angle unused; for example, offset 60 and
                    // beginning 10 give 10, 70, 130.
                    var section = new GameSectionKit {
                        TOD = gs.TOD,
                        emblem = emblemObj,
                        background = backgr,
                        title = label, 
                        angle = i * Options.angleOffset + Options.beginningOffsetAngle, 
                        options = Options
                    };
                    sectionItems.Add(section);
                    section.SetPosition();
                    section.StartSwing();

                    if (i == 0) {
                        currentSection = section;
                    }

                }
                i++;
            }

            // Starts idle and ready for a drag at section 0. A drag past half the step between
            // sections commits the turn.
            manualTurnMax = 0.5f * Math.Abs(Options.angleOffset);
            rotationStatus = DISABLED;
            manualRotation = true;
            indexPrevious = indexCurrent = 0;

        }

        /// <summary>
        /// Улавливает события тапа, смахивания, перетаскивания и т.д.
        /// </summary>
        public void Motion(MotionArgs e) {
            // A touch down starts a drag only while idle; it records the start X and resets
            // incrementAngle and the auto-rotation speed to 100.
            if (e.MotionInfo.Type == MotionType.TouchDown) {
                if (!manualRotation || rotationStatus != DISABLED) return;

                touchX = e.MotionInfo.PositionScene.x;
                incrementAngle = 0;
                angularVelocity = 100.0f;

                Log.Instance.Message("DOWN");
            } else if (e.MotionInfo.Type == MotionType.TouchMove) {
                if (!manualRotation || rotationStatus != DISABLED) return;

                // логика поворота таким образом, чтобы движение за курсором было максимально синхронно
                // поворот по часовой стрелке
                if (incrementAngle == 0 || Math.Abs(incrementAngle) < manualTurnMax) {
                    float deltaX = e.MotionInfo.PositionScene.x - touchX;
                    if (deltaX != 0) {
                        // Each scene unit dragged turns the carousel half a degree against the
                        // drag, so moving 20 units right gives -10 degrees; once the magnitude
                        // reaches manualTurnMax, the next move goes to the commit branch.
                        incrementAngle += -0.5f * deltaX;
                        foreach(var s in sectionItems) {
                            s.SetPosition(incrementAngle);
                        }
                        // Storing the new X makes each move add only the distance since the
                        // previous event.
                        touchX = e.MotionInfo.PositionScene.x;
                    }
                } else {
                    // The DISABLED check makes the commit run once per drag, since it switches the
                    // status straight away.
                    if(rotationStatus == DISABLED) {
                        rotationStatus = COMPLETE_ROTATION;
                        manualRotation = false;

                        // Moves one section in the turn's sign. incrementAngle is never 0 here,
                        // so the division gives +1 or -1.
                        ShiftIndex((int)(incrementAngle / Math.Abs(incrementAngle)));

                        // The background swap and the old title's fade start at the commit, before
                        // the emblems finish turning; the new title appears only when AutoRotate
                        // ends.
                        ChangeBackground();
                        Entity.SetOpacity(sectionItems[indexPrevious].title, 0, 0.15f);
                    }
                }

            }  else if(e.MotionInfo.Type == MotionType.TouchUp) {
                manualRotation = true;
                // A release under the threshold springs back; after a commit the status is already
                // COMPLETE_ROTATION, so the running animation simply continues.
                if(rotationStatus == DISABLED && Math.Abs(incrementAngle) < manualTurnMax) {
                    rotationStatus = TURN_BACK;
                }
            }
        }

        /// <summary>
        /// Does work only while a turn or spring-back is running, and passes e.Time on to
        /// AutoRotate.
        /// </summary>
        public void Update(UpdateArgs e) {
            if(rotationStatus == COMPLETE_ROTATION || rotationStatus == TURN_BACK) {
                AutoRotate(e.Time);
            }
        }

        /// <summary>
        /// A committed turn accelerates: the step is direction × t × angularVelocity, and the
        /// velocity then grows by 10 per call. For example, angle 31, t 0.02 and velocity 100 give
        /// 33. The angle is clamped to ±|angleOffset|; once it sits exactly there, each section's
        /// base angle absorbs it and the new title fades in.
        /// </summary>
        public void AutoRotate(float t) {
            if(rotationStatus == COMPLETE_ROTATION) {
                float a = Math.Abs(Options.angleOffset);
                float direction = incrementAngle / Math.Abs(incrementAngle);
                incrementAngle += direction * t * angularVelocity; angularVelocity += 10.0f;
                if(Math.Abs(incrementAngle) > a) {
                    incrementAngle = a * direction;
                }

                foreach( var s in sectionItems) {
                    s.SetPosition(incrementAngle);
                }

                // Exact equality holds because the clamp above assigns that value directly.
                if(Math.Abs(incrementAngle) == a) {
                    rotationStatus = DISABLED;
                    foreach (var s in sectionItems) {
                        s.UpdateAngle(s.angle+incrementAngle);
                    }

                    Entity.SetOpacity(sectionItems[indexCurrent].title, 1, 0.15f);
                }
            } else if(rotationStatus == TURN_BACK) {
                float direction = incrementAngle / Math.Abs(incrementAngle);
                // Spring-back shrinks the angle to 30% on every call regardless of t: 20 becomes
                // 6, 1.8, 0.54, 0.16, and then 0.049 snaps to 0.
                incrementAngle *= 0.3f;
                if(Math.Abs(incrementAngle) < 0.1f) {
                    incrementAngle = 0;
                    rotationStatus = DISABLED;
                }

                foreach (var s in sectionItems) {
                    s.SetPosition(incrementAngle);
                }
            }
        }

        /// <summary>
        /// Wraps by one step only: -1 from index 0 goes to the last item, and +1 from the last item
        /// goes to 0. It keeps the old index for ChangeBackground and the title fade.
        /// </summary>
        public void ShiftIndex(int n) {
            indexPrevious = indexCurrent;
            indexCurrent = indexCurrent + n;

            if(indexCurrent < 0) {
                indexCurrent = sectionItems.Count - 1;
            } else if (indexCurrent == sectionItems.Count) {
                indexCurrent = 0;
            }

        }

        /// <summary>
        /// Fades out the previous section's background and fades in the current one; neither start
        /// is awaited, so both run together.
        /// </summary>
        public void ChangeBackground() {
            sectionItems[indexPrevious].background.AlphaAnimation.SetAlpha(0, 0.3f);
            sectionItems[indexPrevious].background.AlphaAnimation.StartAsync();

            sectionItems[indexCurrent].background.AlphaAnimation.SetAlpha(1, 0.3f);
            sectionItems[indexCurrent].background.AlphaAnimation.StartAsync();
        }

        /// <summary>
        /// Indexes sectionItems, so at least one section must have loaded.
        /// </summary>
        public string currentTOD() {
            return sectionItems[indexCurrent].TOD;
        }

        /// <summary>
        /// Repositions every section from base angle a, spaced by angleOffset in list order, and
        /// instantly shows only the section whose TOD equals tod, making it both current and
        /// previous; if none matches, the indices keep their values.
        /// </summary>
        public void SetAngle(float a, string tod) {
            int i = 0;
            foreach(var item in sectionItems) {
                item.angle = i * Options.angleOffset + a;
                item.SetPosition();

                if (item.TOD == tod) {
                    item.title.AlphaAnimation.SetAlpha(1, 0);
                    item.background.AlphaAnimation.SetAlpha(1, 0);
                    indexPrevious = indexCurrent = i;
                } else {
                    item.title.AlphaAnimation.SetAlpha(0, 0);
                    item.background.AlphaAnimation.SetAlpha(0, 0);
                }
                item.title.AlphaAnimation.Start();
                item.background.AlphaAnimation.Start();
                i++;
            }
        }

        /// <summary>
        /// One carousel entry: its TOD string, its emblem, background and title objects, its
        /// resting base angle in degrees, and the shared options that supply radius and
        /// zAxisFactor.
        /// </summary>
        internal class GameSectionKit {
            public string TOD { get; set; }
            public VisualObject emblem { get; set; }
            public VisualObject background { get; set; }
            public VisualObject title { get; set; }

            public float angle { get; set; }
            public CarouselNavigationShared options { get; set; }

            public void SetPosition(float a = 0) {
                // угол в радианах
                float A = MathF.Pi * (this.angle + a) / 180.0f;
                emblem.PositionX = options.radius * MathF.Cos(A);
                emblem.PositionZ = -options.zAxisFactor * options.radius * MathF.Sin(A);
                emblem.ImmediateRiseTransformChanged();
            }

            /// <summary>
            /// Called only after a committed turn, so the next drag starts from the new resting
            /// angle.
            /// </summary>
            public void UpdateAngle(float a) {
                angle = a;
            }

            /// <summary>
            /// Bobs the child named "emblem": each pass moves it 5 units toward the other side of Y
            /// 0 with timing 0.5, then calls itself, so it keeps going as long as the child is
            /// found; with no such child it returns at once.
            /// </summary>
            public async Task Swing() {
                VisualObject img = emblem.FindObjectByName("emblem");
                if (img != null) {
                    float y = img.Transform.PositionY;
                    img.TranslateAnimation.SetTranslate(new Vector(0, (y < 0 ? 5 : -5), 0), 0.5f);
                    await img.TranslateAnimation.StartAsync();
                    await this.Swing();
                }
            }

            /// <summary>
            /// async void lets Load start every swing without waiting on the repeating loop.
            /// </summary>
            public async void StartSwing() {
                await this.Swing();
            }
        }

    }
}
