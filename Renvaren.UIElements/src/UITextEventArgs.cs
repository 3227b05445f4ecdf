using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Event parameters of UIElements text property change events.
	/// <seealso cref="UIElement.TextChanging"/>
	/// <seealso cref="UIElement.TextChanged"/>
	/// </summary>
	public class UITextEventArgs:EventArgs
	{
		private TextProperty m_property;

		/// <summary>
		/// Initializes a new instance of the <see cref="UITextEventArgs"/> class.
		/// </summary>
		public UITextEventArgs(TextProperty type)
		{
			m_property=type;
		}

		/// <summary>
		/// Gets a value representing the property that changed.
		/// </summary>
		public TextProperty Property
		{
			get { return m_property; }
		}

		/// <summary>
		/// Shared instance reused by every caller, so it must never be changed; the type has no
		/// setter for this reason.
		/// </summary>
		public static readonly UITextEventArgs All=new UITextEventArgs(TextProperty.All);
	}
}
