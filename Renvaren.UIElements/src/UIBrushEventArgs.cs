using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Provides data for events raised when a brush property changes.
	/// </summary>
	public class UIBrushEventArgs: EventArgs
	{
		/// <summary>
		/// The brush property that changed; All means every brush property changed.
		/// </summary>
		private BrushProperty m_property;

		/// <summary>
		/// Creates the event data for the given brush property.
		/// </summary>
		/// <param name="type">The changed brush property.</param>
		public UIBrushEventArgs(BrushProperty type)
		{
			m_property = type;
		}

		/// <summary>
		/// Gets the changed brush property.
		/// </summary>
		public BrushProperty Property
		{
			get
			{
				return m_property;
			}
		}

		/// <summary>
		/// Event data signalling that all brush properties changed.
		/// </summary>
		public static readonly UIBrushEventArgs All = new UIBrushEventArgs(BrushProperty.All);
	}
}
