using System.Drawing;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Direction of touch gesture.
    /// </summary>
    public enum GestureDirection
    {
        /// <summary>
        /// No direction.
        /// </summary>
        None,
        /// <summary>
        /// Horizontal movement.
        /// </summary>
        HorizontalTouch,
        /// <summary>
        /// Vertical movement.
        /// </summary>
        VerticalTouch,
        /// <summary>
        /// Orthogonal movement.
        /// </summary>
        TouchMove
    }

    /// <summary>
    /// Interface for elements that want receive gesture events.
    /// </summary>
    public interface ITouchGestures
    {
        /// <summary>
        /// Raised when the user performs a touch gesture.
        /// </summary>
        event UIMouseEventHandler MouseGestureStarted;

        /// <summary>
        /// Fires when gesture begins.
        /// </summary>
        /// <param name="e">An UIMouseEventArgs that contains the event data.</param>
        /// <param name="gesture">Indicates recognized gesture.</param>
        void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture);

        /// <summary>
        /// Returns a boolean value indicating if this element can process a specific gesture.
        /// </summary>
        /// <param name="e">An UIMouseEventArgs that contains the event data.</param>
        /// <param name="gesture">Gesture to check.</param>
        /// <returns>Returns True if this element can process a specific gesture.</returns>
        bool IsTouchGestureEnabled(UIMouseEventArgs e, GestureDirection gesture);
 
        /// <summary>
        /// Returns Rectangle in which gesture is active.
        /// </summary>
        /// <param name="gesture">Gesture for test.</param>
        /// <returns>Returns Rectangle in which gesture is active</returns>
        Rectangle TouchGestureArea(GestureDirection gesture);
    }
}
