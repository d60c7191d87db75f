namespace TorneVio
{
    using Moon.Framework.Objects.Models.Scenes;

    /// <summary>
    /// One stage of a fly, run by its Fly behaviour: started once when the fly enters it, then
    /// updated every frame.
    /// </summary>
    public abstract class FlyState
    {
        public Fly Fly { get; set; }

        public CutletMachineScene CutletMachineScene { get; set; }

        public virtual void Start()
        {
        }

        public virtual void Update(UpdateArgs e)
        {
        }
    }
}
