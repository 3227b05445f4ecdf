using System.ComponentModel;

namespace Renvaren.UIElements
{
    /// <summary>
    /// BarItemPropertyChangedeventArgs CancelEventArgs.
    /// </summary>
    public class BarItemPropertyChangedEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Both values are fixed at construction and exposed read-only; Cancel, inherited from
        /// CancelEventArgs, is the only settable part.
        /// </summary>
        BarItemPropertyName m_name;
        UIBarItem m_item;
         /// <summary>
        /// Constructs the BarItemPropertyChangedEventArgs object.
        /// </summary>
        /// <param name="item">item of the event.</param>
        /// <param name="name">name of the property</param> 
       public BarItemPropertyChangedEventArgs(UIBarItem item, BarItemPropertyName name)
           : base()
        {
         this.m_name = name;
         this.m_item = item;
        }
       /// <summary>
       /// Gets the name of the changed property.
       /// </summary>
       public BarItemPropertyName PropertyName
       {
           get { return this.m_name; }
       }
       /// <summary>
       /// Gets changed ui bar item.
       /// </summary>
       public UIBarItem Item
       {
           get { return this.m_item; }
       }
    }
}
