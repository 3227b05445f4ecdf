namespace Renvaren.UIElements
{
    /// <summary>
    /// Element event arguments
    /// </summary>
    public class UIElementEventArgs
    {
        /// <summary>
        /// Holds the element that the event concerns.
        /// </summary>
        private UIElement m_element;
        /// <summary>
        /// An initializing constructor
        /// </summary>
        /// <param name="element"></param>
        public UIElementEventArgs(UIElement element)
        {
            this.m_element = element;
        }

        /// <summary>
        /// A UIElement
        /// </summary>
        public UIElement Element
        {
            get { return m_element; }
        }
    }
}
