namespace Shape.API
{
    /// <summary>
    /// A part of a UIMenu told when the menu opens and closes.
    /// </summary>
    public interface IMenuElement
    {
        void OnOpen();

        /// <summary>
        /// Returns the seconds the menu waits before it hides.
        /// </summary>
        float OnClose();
    }
}
