namespace BelnoLor.Base
{
    /// <summary>
    /// Which button did we press on a dialog box
    /// </summary>
    public enum DialogResultButtons
    {
        /// <summary>
        /// Left Button
        /// </summary>
        Button0,
        /// <summary>
        /// Right Button
        /// </summary>
        Button1,
        /// <summary>
        /// Unused
        /// </summary>
        Button2
    }
    /// <summary>
    /// Common.
    /// </summary>
    public interface IChoiceBox
    {
        /// <summary>
        /// Sets the items.
        /// </summary>
        /// <param name="items">Items to set on the combobox.</param>
        void SetItems(string[] items);

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <returns>a specific item set by SetItems</returns>
        int GetIndex();
    }
}
