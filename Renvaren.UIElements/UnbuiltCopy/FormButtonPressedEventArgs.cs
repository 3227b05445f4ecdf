using System;

namespace Renvaren.UIElements
{
	
	/// <summary>
	/// Carries the FormButtonsType value of the pressed form button to the event handlers.
	/// </summary>
	public	class FormButtonPressedEventArgs : EventArgs
	{
		private FormButtonsType		m_buttonID;
		
		/// <summary>
		/// Sets the button ID
		/// </summary>
		/// <param name="buttonID">button ID</param>
		public FormButtonPressedEventArgs(FormButtonsType buttonID) {m_buttonID=buttonID;}

		/// <summary>
		/// Gets the id of pressed button
		/// </summary>
		public FormButtonsType ButtonsType {get{return m_buttonID;}}
	}
}
