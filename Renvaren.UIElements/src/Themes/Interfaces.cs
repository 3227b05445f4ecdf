using System;
using System.ComponentModel;

namespace Renvaren.UIElements.Themes
{
    /// <summary>
    /// Styled properties allows to create custom behavior for read or write property of some object.
    /// Registered styled properties for specific object types will be used while Style that use this objects type is applied.
    /// </summary>
    public class UIStyledProperty
    {
        private GetValueHandler m_getHandler;
        private SetValueHandler m_setHandler;
        
        public UIStyledProperty()
        {
        }
        /// <summary>
        /// Create instance of StyleProperty only with SetHandler.
        /// </summary>
        /// <param name="setHandler">Set handler</param>
        public UIStyledProperty(SetValueHandler setHandler):this(null,setHandler)
        {
        }

        /// <summary>
        /// Create instance of StyleProperty with Get and Set Handlers.
        /// </summary>
        /// <param name="getHandler">Get handler</param>
        /// <param name="setHandler">Set handler</param>
        public UIStyledProperty(GetValueHandler getHandler, SetValueHandler setHandler)
        {
            m_getHandler = getHandler;
            m_setHandler = setHandler;
        }

        /// <summary>
        /// Without a get handler the value is null, so nested styles are then applied to null and
        /// have no effect.
        /// </summary>
        public virtual object GetValue(Object component, PropertyDescriptor pd)
        {
            if (m_getHandler != null)
            {
                return m_getHandler(component);
            }
            return null;
        }

        public virtual void SetValue(Object component, Object value, PropertyDescriptor pd)
        {
            if (m_setHandler != null)
            {
                m_setHandler(component, value);
            }
        }

        /// <summary>
        /// When true, the caller looks up a PropertyDescriptor by the style value's name and passes
        /// it in; otherwise null is passed.
        /// </summary>
        public virtual bool RequirePropertyDescriptor
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Lets callers tell whether SetValue does anything, since without a set handler it is a
        /// no-op.
        /// </summary>
        internal bool HasSetHandler
        {
            get
            {
                return this.m_setHandler != null;
            }
        }
    }

    /// <summary>
    /// Default value styled properties uses the default implementation
    /// for getting and setting property using PropertyDescriptor
    /// </summary>
    public class UISDefaultStyledProperty : UIStyledProperty
    {
        public UISDefaultStyledProperty()
        {
        }

        /// <summary>
        /// Reads through the descriptor; when no property of that name exists, pd is null and
        /// nothing is read.
        /// </summary>
        public override object GetValue(object component, PropertyDescriptor pd)
        {
            if (pd != null)
                return pd.GetValue(component);
            return null;
        }

        public override void SetValue(object component, object value, PropertyDescriptor pd)
        {
            if (pd != null)
            {
                // Enum values from theme files arrive as strings and are parsed
                // case-insensitively; a non-string value makes Enum.Parse throw.
                if (pd.PropertyType.IsEnum)
                {
                    value = Enum.Parse(pd.PropertyType, value as string, true);
                }
                pd.SetValue(component, value);
            }
        }

        public override bool RequirePropertyDescriptor
        {
            get { return true; }
        }

    }

}
