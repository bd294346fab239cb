namespace FlueApp.Interface
{
    /// <summary>
    /// An item shown in a hint selector.
    /// </summary>
    public interface IHintModel
    {
        // Identifier for any model associated with the selector
        int Id { get; }
        // Name of selector item (String or ResourceId)
        string Name { get; }
    }
}
