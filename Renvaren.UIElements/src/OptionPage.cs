/*
 * Gives a page a lazily created collection of sections whose owner view follows the page's own
 * parent collection. When the page is moved, OnParentCollectionChanged points the sections at the
 * new owner. Disposing the page disposes each section, last to first, before clearing the list.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Resources;
	///<exclude/>
	public class OptionPage : OptionBasePage
	{
		private OptionSectionCollection m_sections;
		///<exclude/>
		public OptionPage() : base(null) { }
		internal OptionPage(OptionSectionCollection sections) : base(null) { m_sections = sections; }
		///<exclude/>
		public OptionPage(string title) : base(title) { }
		///<exclude/>
		public OptionPage(OptionLabelType type, string title, string subtitle) : base(type, title, subtitle) { }
		///<exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_sections != null)
			{
				for (int i = m_sections.Count - 1; i >= 0; i--)
					m_sections[i].Dispose();
				m_sections.Clear();
			}
			m_sections = null;
			base.Dispose(disposing);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		///<exclude/>
		public OptionSectionCollection Sections 
		{ 
			get 
			{ 
				// A page not yet in a collection gets sections with a null owner until
				// OnParentCollectionChanged updates it.
				if (m_sections == null)
					m_sections = new OptionSectionCollection(ParentCollection != null ? ParentCollection.Owner : null);
				return m_sections;
			}
		}

		///<exclude/>
		protected override void OnParentCollectionChanged(EventArgs e)
		{
			Sections.SetOwner(ParentCollection != null ? ParentCollection.Owner : null);
			base.OnParentCollectionChanged(e);
		}
	}
}
