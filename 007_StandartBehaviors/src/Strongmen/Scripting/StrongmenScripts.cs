using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.ScriptFunctions;

namespace StandartBehaviors.Strongmen.Scripting
{
    /// <summary>
    /// Script functions of the Strongmen levels: each raises the script message that the hero or
    /// the map camera listens for, on the current scene.
    /// </summary>
    [GenerateReflection]
    [MoonDisplayName("Strongmen")]
    public class StrongmenScripts : IDataPackageReference, IScriptFacadeReference
    {
        public static readonly StrongmenScripts Instance = new StrongmenScripts();

        public DataPackage DataPackage { get; set; }

        public ScriptFacade ScriptFacade { get; set; }

        private void Send(string message, params object[] parameters)
        {
            DataPackage.CurrentScene.BehaviorEventsManager.RiseEvent(new EventDataScriptMessage { Message = message, EventParameters = parameters });
        }

        /// <summary>
        /// The hero turns to run back.
        /// </summary>
        [MoonBrowsable(true)]
        public void SetBackDirection()
        {
            Send("ScriptMessageSetBackDirection");
        }

        [MoonBrowsable(true)]
        public void SetFrontDirection()
        {
            Send("ScriptMessageSetFrontDirection");
        }

        /// <summary>
        /// The hero dies; <paramref name="killer"/> is reported as what killed him.
        /// </summary>
        [MoonBrowsable(true)]
        public void KillTheHero(string killer)
        {
            Send("ScriptMessageKillTheHero", killer);
        }

        [MoonBrowsable(true)]
        public void Drowned()
        {
            Send("ScriptMessageDrowned");
        }

        [MoonBrowsable(true)]
        public void EndLevel()
        {
            Send("ScriptMessageEndLevel");
        }

        /// <summary>
        /// The map camera moves to the object named <paramref name="name"/>.
        /// </summary>
        [MoonBrowsable(true)]
        public void MoveCameraToItem(string name)
        {
            Send("ScriptMessageMoveCameraToItem", name);
        }

        [MoonBrowsable(true)]
        public void MoveProgress()
        {
            Send("ScriptMessageMoveProgress");
        }

        [MoonBrowsable(true)]
        public void DisableCameraScroll()
        {
            Send("ScriptMessageDisableCameraScroll");
        }

        [MoonBrowsable(true)]
        public void EnableCameraScroll()
        {
            Send("ScriptMessageEnableCameraScroll");
        }

        [MoonBrowsable(true)]
        public void PrepareProgress()
        {
            Send("ScriptMessagePrepareProgress");
        }
    }
}
