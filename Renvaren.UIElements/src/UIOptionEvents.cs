using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Event parameters of the events fired by UIOptionElement.
	/// <seealso cref="UIOptionItemChangingEventArgs"/>
	/// <seealso cref="UIOptionViewSelectionEventArgs"/>
	/// </summary>
	public class UIOptionActionEventArgs:CancelEventArgs
	{
		/// <summary>
		/// Base is built with Cancel false, so the action goes ahead unless a handler sets Cancel.
		/// </summary>
		private OptionLabel m_item;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIOptionActionEventArgs"/> class.
		/// </summary>
		/// <param name="item">The subject <see cref="OptionLabel"/>.</param>
		public UIOptionActionEventArgs(OptionLabel item):
			base(false)
		{
			m_item=item;
		}

		/// <summary>
		/// Gets the subject <see cref="OptionLabel"/>.
		/// </summary>
		public OptionLabel Item
		{
			get { return m_item; }
		}
	}

	/// <summary>
	/// Event parameters of the OptionItemChanging event.
	/// <seealso cref="UIOptionActionEventArgs"/>
	/// <seealso cref="UIOptionViewSelectionEventArgs"/>
	/// </summary>
	public class UIOptionItemChangingEventArgs:UIOptionActionEventArgs
	{
		/// <summary>
		/// Old value is read-only; only NewValue can be replaced by a handler.
		/// </summary>
		private object m_oldValue;
		private object m_newValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIOptionItemChangingEventArgs"/> class.
		/// </summary>
		/// <param name="item">The <see cref="OptionLabel"/> associated with the changing <see cref="OptionItem"/>.</param>
		/// <param name="oldValue">The <see cref="OptionItem"/> value before the change.</param>
		/// <param name="newValue">The <see cref="OptionItem"/> value after the change.</param>
		public UIOptionItemChangingEventArgs(OptionLabel item,object oldValue,object newValue):base(item)
		{
			m_oldValue=oldValue;
			m_newValue=newValue;
		}

		/// <summary>
		/// Gets the <see cref="OptionItem"/> value before the change.
		/// </summary>
		public object OldValue
		{
			get { return m_oldValue; }
		}

		/// <summary>
		/// Gets or sets the <see cref="OptionItem"/> value after the change.
		/// </summary>
		public object NewValue
		{
			// A handler may set this to substitute the value that is applied, or set Cancel to
			// reject the change.
			get { return m_newValue; }
			set { m_newValue=value; }
		}
	}
}
