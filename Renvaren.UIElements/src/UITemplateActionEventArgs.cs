using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Event parameters of the TemplateAction event.
	/// </summary>
	public class UITemplateActionEventArgs
	{
		/// <summary>
		/// Not derived from EventArgs; it wraps the original action's arguments rather than
		/// replacing them.
		/// </summary>
		private ElementAction m_action;
		private EventArgs m_eventArgs;

		/// <summary>
		/// Initializes a new instance of the <see cref="UITemplateActionEventArgs"/> class.
		/// </summary>
		/// <param name="action"><see cref="Renvaren.UIElements.ElementAction"/> that fired the event.</param>
		/// <param name="e">Event parameters of the original action.</param>
		public UITemplateActionEventArgs(ElementAction action,EventArgs e)
		{
			m_action=action;
			m_eventArgs=e;
		}

		/// <summary>
		/// Gets the action that triggered the event.
		/// </summary>
		public ElementAction Action
		{
			get { return m_action; }
		}

		/// <summary>
		/// Gets the event parameters of the triggered event.
		/// <seealso cref="Renvaren.UIElements.UITemplateActionEventArgs.Action"/>
		/// </summary>
		public EventArgs EventArgs
		{
			// Holds whatever arguments the original action passed, which may be null; cast to the
			// type the action raises.
			get { return m_eventArgs; }
		}

	}
}
