namespace WorldOfQualevia.Scripts.Behaviors.Shared
{
    /// <summary>
    /// What a drag moves: the panel itself (Child) or the object that holds it (Parent).
    /// </summary>
    public enum DragMode
    {
        Child,
        Parent
    }
}
