/*
 * Holds a fixed number of UIControl slots, set at construction, and applies bulk operations to
 * each non-null slot: disposal, draw-object reset, enabling, scaling, data context, font reset,
 * layout and container assignment. Most operations set SuspendTemplateInvalidate to true for the
 * duration of the loop and back to false afterwards, while ApplyLayoutChanges and SetContainer
 * leave the flag alone. Dispose drops the array, and only Dispose, ResetDrawObjects and
 * RegisterAsTemplate check for that.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	#region template list
	internal class TemplateList
	{
		/// <summary>
		/// Set to true while a bulk update runs and reset to false afterwards, not restored to its
		/// earlier value.
		/// </summary>
		public bool SuspendTemplateInvalidate;
		UIControl[] m_list;
		Rectangle[] m_rect;
		
		public TemplateList(int tmpCount)
		{
			m_list = new UIControl[tmpCount];
			m_rect = new Rectangle[tmpCount];
		}

		public void Dispose()
		{
			if (m_list != null)
			{
				this.SuspendTemplateInvalidate = true;
				for (int i = 0; i < m_list.Length; i++)
					if (m_list[i] != null)
					{
						m_list[i].Dispose();
						m_list[i] = null;
					}
				m_list = null;
				this.SuspendTemplateInvalidate = false;
			}
		}

		public bool IsDisposed
		{
			get {return m_list == null;}
		}

		/// <summary>
		/// Returns the array itself as a fixed-size IList, so callers see the live slots; it is
		/// null after Dispose.
		/// </summary>
		public IList List
		{
			get {return m_list;}
		}
	
		public UIControl this[int index]
		{
			get{ return m_list[index];}
			set{ m_list[index]=value;}
		}

		public void ResetDrawObjects(DrawObjects.Flags flags)
		{
			if (m_list != null)
			{
				this.SuspendTemplateInvalidate = true;
				for (int i = 0; i < m_list.Length; i++)
				{
					UIControl uiControl = m_list[i];
					if (uiControl != null)
					{
						// Flags.Empty clears the draw objects outright, while any other flags are
						// ORed into m_flagsEx and add to those already set.
						if (flags == DrawObjects.Flags.Empty)
							uiControl.m_actualDrawObjects.Empty();
						else
							uiControl.m_actualDrawObjects.m_flagsEx |= flags;
					}
				}
				this.SuspendTemplateInvalidate = false;
			}
		}

		public void RegisterAsTemplate(UIControl parent)
		{
			if (m_list != null)
			{
				this.SuspendTemplateInvalidate = true;
				foreach (UIControl uiControl in m_list)
				{
					if (uiControl != null)
						uiControl.RegisterAsTemplate(parent);
				}
				this.SuspendTemplateInvalidate = false;
			}
		}

		public void Enabled(bool bEnabled)
		{
			this.SuspendTemplateInvalidate = true;
			foreach (UIControl uiElement in m_list)
			{
				if (uiElement != null)
					uiElement.Enabled = bEnabled;
			}
			this.SuspendTemplateInvalidate = false;
		}

		public void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			this.SuspendTemplateInvalidate = true;
			foreach (UIControl uiElement in m_list)
			{
				if (uiElement != null)
					uiElement.Scale(includedFactor, excludedFactor);
			}
			this.SuspendTemplateInvalidate = false;
		}

		/// <summary>
		/// Uniform scaling passes the same factor as both the included and the excluded factor.
		/// </summary>
		public void Scale(SizeF factor)
		{
			Scale(factor, factor);
		}

		public void SetDataContext(object obj)
		{
			this.SuspendTemplateInvalidate = true;
			foreach (UIControl uiElement in m_list)
			{
				if (uiElement != null)
					uiElement.DataContext = obj;
			}
			this.SuspendTemplateInvalidate = false;
		}

		public void ResetFont()
		{
			this.SuspendTemplateInvalidate = true;
			foreach (UIControl uiElement in m_list)
			{
				if (uiElement != null)
					uiElement.ResetFont();
			}
			this.SuspendTemplateInvalidate = false;
		}

		public void ApplyLayoutChanges()
		{
			foreach (UIControl uiElement in m_list)
			{
				if (uiElement != null)
					uiElement.ApplyLayoutChanges();
			}
		}
		
		public void SetContainer(UIElementControl control, UIControl parent)
		{
			foreach (UIControl uiElement in m_list)
			{
				if (uiElement != null)
					uiElement.SetContainer(control, parent);
			}
		}

	}
	#endregion
}
