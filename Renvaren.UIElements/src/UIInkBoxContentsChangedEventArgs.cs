/*
 * Event data carrying one UIInkBoxContentsChangedType value, fixed at construction and read back
 * through ChangedBy.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.Controls;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	public class UIInkBoxContentsChangedEventArgs : EventArgs {
		private UIInkBoxContentsChangedType m_contentsChangedType;

		public UIInkBoxContentsChangedEventArgs (UIInkBoxContentsChangedType contentsChangedType) {
			m_contentsChangedType = contentsChangedType;
		}

		public UIInkBoxContentsChangedType ChangedBy 
		{
			get {return m_contentsChangedType;}
		}

	}
}
