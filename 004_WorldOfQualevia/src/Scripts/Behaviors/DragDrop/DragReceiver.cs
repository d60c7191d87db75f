namespace WorldOfQualevia.Scripts.Behaviors.DragDrop
{
    /// <summary>
    /// An object that a dragged panel may be dropped on, named as in the scene.
    /// </summary>
    public class DragReceiver
    {
        public string ObjectName { get; set; }
    }
}
