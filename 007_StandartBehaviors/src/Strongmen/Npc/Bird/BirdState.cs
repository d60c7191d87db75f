namespace StandartBehaviors.Strongmen.Npc.Bird
{
    using Moon.Framework.Objects.Behaviors.States;

    /// <summary>
    /// Base of the bird's states: a facing direction and a check after each update.
    /// </summary>
    public class BirdState : AnimationState<BirdController>, IStateDirection
    {
        public float Direction { get; set; } = 1;

        public override void AfterUpdate()
        {
            CheskStateShange();
        }

        public virtual void CheskStateShange()
        {
        }
    }
}
