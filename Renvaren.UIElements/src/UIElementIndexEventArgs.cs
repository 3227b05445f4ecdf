// UIElementIndexEventArgs, joined from the twin copy (UnbuiltCopy/Renvaren.UIElements.CF2.cs); that file
// stays out of the build because every other class in it is built from this copy.
namespace Renvaren.UIElements
{
	using System;

	public class UIElementIndexEventArgs : UIElementEventArgs
	{
		private int m_index;

		public UIElementIndexEventArgs(UIElement element, int index) : base(element)
		{
			m_index = index;
		}

		public int Index
		{
			get
			{
				return m_index;
			}
		}
	}
}
