namespace OneDay.Model
{
    /// <summary>
    /// A model that carries the text shown to the player.
    /// </summary>
    public interface IPhrase
    {
        string Question { get; }
    }

    /// <summary>
    /// A model that belongs to one fraction, named by its display string.
    /// </summary>
    public interface IFraction
    {
        string Fraction { get; }
    }

    /// <summary>
    /// A model with a yes and a no answer.
    /// </summary>
    public interface IAnswer
    {
        string YesAnswer { get; }
        string NoAnswer { get; }
    }

    /// <summary>
    /// A model tied to a place. EventModel names it Place and InfoSecModel Where, so the
    /// interface itself holds no member.
    /// </summary>
    public interface IPlace
    {
    }

    /// <summary>
    /// What the player is doing now: a simple question or an infosec chain.
    /// </summary>
    public interface IOneDayAction
    {
    }
}
