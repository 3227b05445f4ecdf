using System;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents the method that will handle the <see cref="ElementBinding.BindingComplete">BindingComplete</see> event.
    /// </summary>
    public delegate void ElementBindingCompleteEventHandler(object sender, ElementBindingCompleteEventArgs e);

    /// <summary>
    /// Represents an element that supports data binding.
    /// </summary>
    public interface IBindableElement : System.ComponentModel.IComponent, IDisposable
    {
        /// <summary>
        /// Gets or sets the binding context of the element.
        /// </summary>
        BindingContext BindingContext { get; set; }

        /// <summary>
        /// Gets the data bindings of the element.
        /// </summary>
        ElementBindingsCollection DataBindings { get; }
    }

    /// <summary>
    /// Converts values between the data source and the bound element.
    /// </summary>
    public interface IElementBindingValueConverter
    {
        /// <summary>
        /// Converts a data source value to the element value.
        /// </summary>
        object Format(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        /// <summary>
        /// Converts an element value back to the data source value.
        /// </summary>
        object Parse(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }

    /// <remarks>
    /// <para>Represents the method that will handle the <see cref="ElementBinding.BindingComplete">BindingComplete</see> event for the <see cref="ElementBinding">ElementBinding</see> object.</para>
    /// </remarks>
    public class ElementBindingCompleteEventArgs : System.ComponentModel.CancelEventArgs
    {
        // Fields
        private System.Windows.Forms.BindingCompleteContext context;
        private System.Windows.Forms.BindingCompleteState state;
        private ElementBinding binding;
        private System.Exception exception;
        private string errorText;

        /// <remarks>
        /// <para>Initializes an instance of the <see cref="ElementBindingCompleteEventArgs">ElementBindingCompleteEventArgs</see> class using the specified <see cref="ElementBinding">ElementBinding</see> object, <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see>, <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see>.</para>
        /// </remarks>
        /// <param name="binding">The <see cref="ElementBinding">ElementBinding</see> object that is picking up or sending changes.</param>
        /// <param name="state">One of the <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see> values.</param>
        /// <param name="context">One of the <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see> values.</param>
        public ElementBindingCompleteEventArgs(ElementBinding binding, System.Windows.Forms.BindingCompleteState state, System.Windows.Forms.BindingCompleteContext context) : this(binding, state, context, string.Empty, null, false)
        {
        }

        /// <remarks>
        /// <para>Initializes an instance of the <see cref="ElementBindingCompleteEventArgs">ElementBindingCompleteEventArgs</see> class using the specified <see cref="ElementBinding">ElementBinding</see> object, <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see>, <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see>, and error string.</para>
        /// </remarks>
        /// <param name="binding">The <see cref="ElementBinding">ElementBinding</see> object that is picking up or sending changes.</param>
        /// <param name="state">One of the <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see> values.</param>
        /// <param name="context">One of the <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see> values.</param>
        /// <param name="errorText">An arbitrary string associated with this event. Can be the empty string ("") or <see langword="null"/>.</param>
        public ElementBindingCompleteEventArgs(ElementBinding binding, System.Windows.Forms.BindingCompleteState state, System.Windows.Forms.BindingCompleteContext context, string errorText) : this(binding, state, context, errorText, null, true)
        {
        }

        /// <remarks>
        /// <para>Initializes an instance of the <see cref="ElementBindingCompleteEventArgs">ElementBindingCompleteEventArgs</see> class using the specified <see cref="ElementBinding">ElementBinding</see> object, <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see>, <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see>, an arbitrary string, and an <see cref="System.Exception">Exception</see>.</para>
        /// </remarks>
        /// <param name="binding">The <see cref="ElementBinding">ElementBinding</see> object that is picking up or sending changes.</param>
        /// <param name="state">One of the <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see> values.</param>
        /// <param name="context">One of the <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see> values.</param>
        /// <param name="errorText">An arbitrary string associated with this event. Can be the empty string ("") or <see langword="null"/>.</param>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> that occurred, if any. Otherwise <see langword="null"/>.</param>
        public ElementBindingCompleteEventArgs(ElementBinding binding, System.Windows.Forms.BindingCompleteState state, System.Windows.Forms.BindingCompleteContext context, string errorText, System.Exception exception) : this(binding, state, context, errorText, exception, true)
        {
        }

        /// <remarks>
        /// <para>Initializes an instance of the <see cref="ElementBindingCompleteEventArgs">ElementBindingCompleteEventArgs</see> class using the specified <see cref="ElementBinding">ElementBinding</see> object, <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see>, <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see>, an arbitrary string, and an <see cref="System.Exception">Exception</see>.</para>
        /// </remarks>
        /// <param name="binding">The <see cref="ElementBinding">ElementBinding</see> object that is picking up or sending changes.</param>
        /// <param name="state">One of the <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see> values.</param>
        /// <param name="context">One of the <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see> values.</param>
        /// <param name="errorText">An arbitrary string associated with this event. Can be the empty string ("") or <see langword="null"/>.</param>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> that occurred, if any. Otherwise <see langword="null"/>.</param>
        /// <param name="cancel">Set <b>true</b> to cancel this event, otherwise set <b>false</b>.</param>
        public ElementBindingCompleteEventArgs(ElementBinding binding, System.Windows.Forms.BindingCompleteState state, System.Windows.Forms.BindingCompleteContext context, string errorText, System.Exception exception, bool cancel) : base(cancel)
        {
            // Fields are set once here and only read afterwards; only Cancel can change after
            // construction.
            this.binding = binding;
            this.state = state;
            this.context = context;
            // A null error text is stored as empty, so ErrorText never returns null.
            this.errorText = errorText == null ? string.Empty : errorText;
            this.exception = exception;
        }

        /// <remarks>
        /// <para>Gets the <see cref="ElementBinding">ElementBinding</see> object associated with this event.</para>
        /// </remarks>
        public ElementBinding Binding
        {
            get
            {
                return this.binding;
            }
        }

        /// <remarks>
        /// <para>Gets one of the <see cref="System.Windows.Forms.BindingCompleteContext">BindingCompleteContext</see> values describing the current binding context.</para>
        /// </remarks>
        public System.Windows.Forms.BindingCompleteContext BindingCompleteContext
        {
            get
            {
                return this.context;
            }
        }

        /// <remarks>
        /// <para>Gets one of the <see cref="System.Windows.Forms.BindingCompleteState">BindingCompleteState</see> values describing the current binding context.</para>
        /// </remarks>
        public System.Windows.Forms.BindingCompleteState BindingCompleteState
        {
            get
            {
                return this.state;
            }
        }

        /// <remarks>
        /// <para>Gets the error text string associated with this event.</para>
        /// </remarks>
        public string ErrorText
        {
            get
            {
                return this.errorText;
            }
        }

        /// <remarks>
        /// <para>Gets the <see cref="System.Exception">Exception</see> associated with this event.</para>
        /// </remarks>
        public System.Exception Exception
        {
            get
            {
                return this.exception;
            }
        }
    }
}
