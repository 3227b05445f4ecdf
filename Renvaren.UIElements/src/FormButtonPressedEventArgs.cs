using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Event parameters of the FormButtonPressed event.
	/// </summary>
	public class FormButtonPressedEventArgs:EventArgs
	{
		/// <summary>
		/// Set once in the constructor and never changed, so handlers all see the same button.
		/// </summary>
		private FormButtonsType m_buttonID;

		/// <summary>
		/// Initializes new instance of the <see cref="FormButtonPressedEventArgs"/> class.
		/// </summary>
		/// <param name="buttonID">ID of pressed form button.</param>
		public FormButtonPressedEventArgs(FormButtonsType buttonID)
		{
			m_buttonID = buttonID;
		}

		/// <summary>
		/// Gets the ID of the pressed form button.
		/// </summary>
		public FormButtonsType ButtonsType
		{
			get { return m_buttonID; }
		}
	}
}
