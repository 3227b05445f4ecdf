/*
 * Extends the standard property-changed arguments with a PropertyChangedFlags value, so handlers
 * get both the changed property's name and its flag classification.
 */
using System;
using System.ComponentModel;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents arguments of the chart PropertyChanged event.
	/// </summary>
	public class ChartPropertyChangedEventArgs : PropertyChangedEventArgs
	{
		private PropertyChangedFlags m_property;
		public ChartPropertyChangedEventArgs(PropertyChangedFlags type, string name) : base(name)
		{
			m_property = type;  
		}

		public PropertyChangedFlags Flags
		{
			get {return m_property;}
		}
	}
}
