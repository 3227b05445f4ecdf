using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Event parameters of UIOptionView.SelectionChanging event
	/// <seealso cref="UIOptionActionEventArgs"/>
	/// <seealso cref="UIOptionItemChangingEventArgs"/>
	/// </summary>
	public class UIOptionViewSelectionEventArgs:CancelEventArgs
	{
		/// <summary>
		/// Internal rather than private, so code in this assembly can change the reported current
		/// selection after construction.
		/// </summary>
		internal OptionLabel m_oldItem;
		private OptionLabel m_newItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIOptionViewSelectionEventArgs"/> class.
		/// </summary>
		/// <param name="oldItem">Currently selected <see cref="OptionLabel"/>.</param>
		/// <param name="newItem">The <see cref="OptionLabel"/> to be selected after the change.</param>
		public UIOptionViewSelectionEventArgs(OptionLabel oldItem,OptionLabel newItem)
		{
			m_oldItem=oldItem;
			m_newItem=newItem;
		}

		/// <summary>
		/// Gets the currently selected <see cref="OptionLabel"/>
		/// </summary>
		public OptionLabel SelectedItem
		{
			get { return m_oldItem; }
		}

		/// <summary>
		/// Gets the <see cref="OptionLabel"/> to be selected after the change.
		/// </summary>
		public OptionLabel NewSelection
		{
			// Handlers can veto this selection through Cancel; the new item itself cannot be
			// replaced.
			get { return m_newItem; }
		}
	}
}
