namespace BelnoLor.Data
{
    /// <summary>
    /// Client interface that needs to be implemented to support a message box without decorators
    /// </summary>
    public interface ITestDataMenuMessageBox
    {
        /// <summary>
        /// Sets the text in the message box.
        /// </summary>
        /// <param name="text">The text.</param>
        void ShowAndSetText(string text);
        /// <summary>
        /// Hides those controls.
        /// </summary>
        void Hide();
    }
}
