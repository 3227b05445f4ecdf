/*
 * Keeps each element's container link in step with collection membership. Inserting an element
 * attaches it to the owner's ElementContainer and owner, or to null when there is no owner.
 * Removing it detaches it. Only owned collections call the overridable added and removed hooks, so
 * subclasses react only when an owner exists. Items that are not UIElements pass straight to the
 * base handling.
 */
namespace Renvaren.UIElements
{
    /// <summary>
    /// A collection of serializable items
    /// </summary>
    public class UIBaseElementCollection : UITemplateCollection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UIBaseElementCollection()
            : base(null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        public UIBaseElementCollection(UIControl owner)
            : base(owner)
        {
        }

        protected override void OnInsertComplete(int index, object value)
        {
            UIElement element = value as UIElement;
            if (element != null)
            {
                // The container is set before OnElementAdded, so the hook already sees the element
                // attached.
                element.SetContainer(this.m_owner != null ? this.m_owner.ElementContainer : null, this.m_owner);

                if (this.m_owner != null)
                    this.OnElementAdded(element, index);
            }
            base.OnInsertComplete(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            UIElement element = value as UIElement;
            if (element != null)
            {
                // Detaching happens even without an owner, so a removed element never keeps a link
                // to this collection's owner.
                element.SetContainer(null, null);

                if (m_owner != null)
                    this.OnElementRemoved(element, index);
            }
            base.OnRemoveComplete(index, value);
        }


        /// <summary>
        /// Empty hooks for subclasses. They run after the container change and only when the
        /// collection has an owner.
        /// </summary>
        internal virtual void OnElementRemoved(UIElement e, int index)
        {
        }

        internal virtual void OnElementAdded(UIElement e, int index)
        {
        }
    }
}
