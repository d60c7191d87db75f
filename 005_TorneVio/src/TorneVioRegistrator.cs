/*
 * Registers every behavior in the package, usually pairing a behavior type with its shared options
 * type under a string name. It then registers one script executor. LoadPackage does nothing.
 */
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects;
using Moon.Framework.Platform;

namespace TorneVio
{
	public class TorneVioRegistrator : IBeahviorsRegistrator
	{
		public void Register()
		{
            // Each string is the name a behavior is registered under, and it matches the
            // behavior's namespace-qualified type name.
            BehaviorsData.RegisterBehavior<MagneticLabirinthScene, MagneticLabirinthShared>("TorneVio.MagneticLabirinthScene");
            BehaviorsData.RegisterBehavior<TorneVio.TabsScrollBehavior, TorneVio.TabsScrollShared>("TorneVio.TabsScrollBehavior");
            BehaviorsData.RegisterBehavior<TorneVio.CameraScroll.CameraScrollBehavior, TorneVio.CameraScroll.CameraScrollShared>("TorneVio.CameraScrollBehavior");
            BehaviorsData.RegisterBehavior<TorneVio.Fly, TorneVio.FlyShared>("TorneVio.Fly");
            BehaviorsData.RegisterBehavior<TorneVio.CutletMachineScene, TorneVio.CutletMachineShared>("TorneVio.CutletMachineScene");
            BehaviorsData.RegisterBehavior<TorneVio.Carriage, TorneVio.CarriageSharedOptions>("TorneVio.Carriage");
            // This call passes only one type argument, so no shared options type is paired with
            // this behavior.
            BehaviorsData.RegisterBehavior<TorneVio.Common >("TorneVio.Common");
            BehaviorsData.RegisterBehavior<TorneVio.Puzzle.PuzzleModule, TorneVio.Puzzle.PuzzleModuleShared>("TorneVio.Puzzle.PuzzleModule");
            BehaviorsData.RegisterBehavior<TorneVio.Puzzle.PuzzleEngine, TorneVio.Puzzle.PuzzleEngineShared>("TorneVio.Puzzle.PuzzleEngine");
            BehaviorsData.RegisterBehavior<TorneVio.TunesAndBeats.TunesAndBeatsScene, TorneVio.TunesAndBeats.TunesAndBeatsShared>("TorneVio.TunesAndBeats.TunesAndBeatsScene");
            // The script executor is registered as a single new instance, after all the behaviors.
            BehaviorsData.RegisterScriptExecutor(new TorneVio.Scripting.TorneVioScripts());
        }
        
        /// <summary>
        /// The body is empty, so loading a package has no effect here.
        /// </summary>
        public void LoadPackage(DataPackage package)
        {
            
        }
    }
}
