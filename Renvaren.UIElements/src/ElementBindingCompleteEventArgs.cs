using System;
using System.ComponentModel;

using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Provides data for the <see cref="ElementBinding.BindingComplete"/> event.
	/// </summary>
	public class ElementBindingCompleteEventArgs : CancelEventArgs
    {
        /// <summary>
        /// All fields are set once in the constructor and exposed only through getters; the
        /// inherited Cancel flag is the only part a handler can change.
        /// </summary>
        private ElementBinding binding;
		private BindingCompleteContext context;
        private string errorText;
		private System.Exception exception;
		private BindingCompleteState state;

		/// <summary>
		/// Used to initialize a ElementBindingCompleteEventArgs object, given the ElementBinding, the state of the 
		/// binding operation, and information describing the context of thebinding operation.
		/// </summary>
        public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, BindingCompleteContext context) 
			: this(binding, state, context, string.Empty, null, false)
		{
		}
		
        /// <summary>
		/// Used to initialize a ElementBindingCompleteEventArgs object, given the ElementBinding, the state of the 
		/// binding operation, and information describing the context of thebinding operation.
		/// In addition it sets an error text that can be retrieved be getter and can be displayed to the user.
		/// </summary>
        public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, BindingCompleteContext context, string errorText)
			: this(binding, state, context, errorText, null, true)
		{
		}
		
		/// <summary>
		/// Used to initialize a ElementBindingCompleteEventArgs object, given the ElementBinding, the state of the 
		/// binding operation, and information describing the context of thebinding operation.
		/// In addition it sets an error text and exception that can be retrieved be getters.
		/// </summary>
		public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, 
            BindingCompleteContext context, string errorText, Exception exception)
			: this(binding, state, context, errorText, exception, true)
		{
		}
		
		/// <summary>
		/// Used to initialize a ElementBindingCompleteEventArgs object, given the ElementBinding, the state of the 
		/// binding operation, and information describing the context of thebinding operation.
		/// In addition it sets an error text and exception that can be retrieved be getters.
		/// </summary>
        public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, 
            BindingCompleteContext context, string errorText, Exception exception, bool cancel) : base(cancel)
        {
            // The shorter constructors set Cancel from the base CancelEventArgs: false when no
            // error text is given, and true when error text is given, with or without an
            // exception.
            this.binding = binding;
            this.state = state;
            this.context = context;
            // A null error text is stored as an empty string, so ErrorText never returns null and
            // handlers can test its Length directly.
            this.errorText = errorText == null ? string.Empty : errorText;
            this.exception = exception;
        }

		/// <summary>
		/// Gets the binding that is associated with this event.
		/// </summary>
		public ElementBinding Binding
        {
			get
            {
				return binding;
			}
		}

        /// <summary>
        /// Gets a <see cref="BindingCompleteContext"/> object that 
		/// indicates the context of the binding operation that raised the event.
		/// </summary>
		public BindingCompleteContext BindingCompleteContext
        {
			get
            {
				return this.context;
			}
		}

        /// <summary>
        /// Gets the <see cref="BindingCompleteState"/> enumeration describing 
		/// the state of a Windows Forms data-binding operation.
		/// </summary>
		public BindingCompleteState BindingCompleteState
        {
			get
            {
                return this.state;
			}
		}

		/// <summary>
		/// Error text provided through the <see cref="ElementBindingCompleteEventArgs"/> constructor.
		/// </summary>
		public string ErrorText
        {
			get
            {
				return this.errorText;
			}
		}

        /// <summary>
		/// Exception provided through the <see cref="ElementBindingCompleteEventArgs"/> constructor.
		/// </summary>
		public Exception Exception
        {
            get
            {
                // Null when the event was created through a constructor that takes no exception.
                return this.exception;
			}
		}
	}
}
