/*
 * Maps string keys to arbitrary objects; ClearAndDispose disposes each value that implements
 * IDisposable and leaves the other values alone.
 */
using System;
using System.Windows.Forms;
using SYSDESIGN = System.ComponentModel.Design;
using System.Drawing.Design;

using System.Xml.Serialization;

using Renvaren.UIElements;
using System.Collections.Generic;
using System.Windows.Forms.Layout;

namespace Renvaren.UIElements
{
	class XmlObjects : Dictionary<string, object>
	{
		public XmlObjects()
			: base()
		{ }

		public void ClearAndDispose()
		{
			foreach (object value in this.Values)
			{
				if (value is IDisposable)
				{
					((IDisposable)value).Dispose();
				}
			}
		}
	}
}
