namespace WorldOfQualevia.Scripts.Behaviors.DragDrop
{
    /// <summary>
    /// What the drag handlers are given beside the dragged control; they read nothing from it.
    /// </summary>
    public class DragData
    {
    }
}
